/*
 * Defines three fixed lookup lists used when publishing: subject, course and language. Each is a
 * NameValueCollection subclass whose InitializeCache fills the shared static cache with localized
 * names paired with ids. Subjects and courses use integer ids and languages two-letter codes.
 * These ids are what a document file stores, and GetByValue maps them back to entries.
 */
using System.Collections.Generic;
using MultiLang;

namespace Chuletas.Web
{
    class WebSubject : NameValueCollection<int, WebSubject>
    {
        /// <summary>
        /// Both constructors are needed: the parameterless one satisfies the new() constraint so
        /// the base class can create an instance just to run InitializeCache.
        /// </summary>
        public WebSubject(string name, int id)
            : base(name, id) { }
        public WebSubject() { }

        /// <summary>
        /// Array order is the order Available returns, so it need not follow the ids: 25 and 26 sit
        /// before 16 here. Lookups go by id, so reordering is harmless, while changing an id would
        /// leave documents that stored the old one without a match.
        /// </summary>
        protected override void InitializeCache()
        {
            _cache = new WebSubject[] {
                new WebSubject(ml.ml_string(808,"Otras materias"), 1),
                new WebSubject(ml.ml_string(807,"Lengua y literatura"), 2),
                new WebSubject(ml.ml_string(806,"Historia"), 3),
                new WebSubject(ml.ml_string(805,"Filosofía"), 4),
                new WebSubject(ml.ml_string(804,"Matemáticas"), 5),
                new WebSubject(ml.ml_string(803,"Biología"), 6),
                new WebSubject(ml.ml_string(802,"Física"), 7),
                new WebSubject(ml.ml_string(801,"Química"), 8),
                new WebSubject(ml.ml_string(800,"Inglés"), 9),
                new WebSubject(ml.ml_string(799,"Geografía"), 10),
                new WebSubject(ml.ml_string(798,"Informática"), 11),
                new WebSubject(ml.ml_string(797,"Electrónica"), 12),
                new WebSubject(ml.ml_string(796,"Economía"), 13),
                new WebSubject(ml.ml_string(795,"Ciencias sociales"), 14),
                new WebSubject(ml.ml_string(794,"Derecho"), 15),
                new WebSubject(ml.ml_string(793,"Magisterio y Educación"), 25),
                new WebSubject(ml.ml_string(792,"Medicina y salud"), 26),
                new WebSubject(ml.ml_string(791,"Formación y Orientación Laboral"), 16),
                new WebSubject(ml.ml_string(790,"Relación en el Entorno de Trabajo"), 17),
                new WebSubject(ml.ml_string(789,"Francés"), 18),
                new WebSubject(ml.ml_string(776,"Español"), 19),
                new WebSubject(ml.ml_string(788,"Tecnología"), 20),
                new WebSubject(ml.ml_string(787,"Geología"), 21),
                new WebSubject(ml.ml_string(786,"Música"), 22),
                new WebSubject(ml.ml_string(785,"Religión"), 23),
                new WebSubject(ml.ml_string(784,"Educación Física"), 24),
            };
        }
    }

    class WebCourse : NameValueCollection<int, WebCourse>
    {
        public WebCourse(string name, int id)
            : base(name, id) { }
        public WebCourse() { }

        protected override void InitializeCache()
        {
            // Course ids run from 1 to 7; the 0 written for a document with no course matches none
            // of them, so GetByValue returns null.
            _cache = new WebCourse[] {
                new WebCourse(ml.ml_string(783,"Otros cursos"), 1),
                new WebCourse(ml.ml_string(782,"Primaria"), 2),
                new WebCourse(ml.ml_string(781,"Secundaria"), 3),
                new WebCourse(ml.ml_string(780,"Bachiller"), 4),
                new WebCourse(ml.ml_string(779,"Formación Profesional"), 5),
                new WebCourse(ml.ml_string(778,"Universidad"), 6),
                new WebCourse(ml.ml_string(777,"Oposición"), 7),
            };
        }
    }

    class WebLanguage : NameValueCollection<string, WebLanguage>
    {
        public WebLanguage(string name, string id)
            : base(name, id) { }
        public WebLanguage() { }

        protected override void InitializeCache()
        {
            // Some names reuse an ml_string key of a subject, such as 776 here and for the subject
            // with id 19, so they share one translated text.
            _cache = new WebLanguage[] {
                new WebLanguage(ml.ml_string(776,"Español"), "es"),
                new WebLanguage(ml.ml_string(800,"Inglés"), "en"),
                new WebLanguage(ml.ml_string(814,"Catalán"), "ca"),
                new WebLanguage(ml.ml_string(813,"Euskera"), "eu"),
                new WebLanguage(ml.ml_string(812,"Gallego"), "gl"),
                new WebLanguage(ml.ml_string(811,"Alemán"), "de"),
                new WebLanguage(ml.ml_string(810,"Portugués"), "pt"),
                new WebLanguage(ml.ml_string(789,"Francés"), "fr"),
                new WebLanguage(ml.ml_string(809,"Italiano"), "it"),
            };
        }
    }
}
