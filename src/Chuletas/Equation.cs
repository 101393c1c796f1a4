/*
 * Provides a fixed list of named equations, each giving its MathML from a project resource string.
 * The list lives in the static cache of NameCollection<Equation>. The first call to Available or
 * GetByName builds a throwaway Equation with the public constructor and runs InitializeCache,
 * which fills the cache with eleven entries. Later lookups return those cached instances.
 */
using Chuletas;
using System.Collections.Generic;

using MultiLang;



namespace Chuletas
{
    class Equation : NameCollection<Equation>
    {
        /// <summary>
        /// Set only by the private constructor. MathML calls it on each read, so the resource text
        /// is fetched on demand instead of being held by the object.
        /// </summary>
        private readonly GetMathMLHandler _getMathMLCallback;

        private Equation(string name, GetMathMLHandler callback)
        {
            Name = name;
            _getMathMLCallback = callback;
        }

        /// <summary>
        /// Needed for the new() constraint of NameCollection. An Equation made here has no
        /// callback, so its MathML cannot return text.
        /// </summary>
        public Equation()
        {
        }

        public string MathML
        {
            get
            {
                return _getMathMLCallback();
            }
        }

        protected override void InitializeCache()
        {
            _cache = new []
			{
				new Equation(ml.ml_string(549, "Potencia"), delegate() { return Chuletas.Properties.Resources.Equation_Power; }),
				new Equation(ml.ml_string(548, "Relatividad"), delegate() { return Chuletas.Properties.Resources.Equation_Relativity; }),
				new Equation(ml.ml_string(547, "Transformada de Fourier"), delegate() { return Chuletas.Properties.Resources.Equation_FourierTransform; }),
				new Equation(ml.ml_string(546, "Movimiento parabólico - Posición"), delegate() { return Chuletas.Properties.Resources.Equation_ParabolicMovementPosition; }),
				new Equation(ml.ml_string(545, "Matriz de rotación"), delegate() { return Chuletas.Properties.Resources.Equation_RotationMatrix; }),
				new Equation(ml.ml_string(544, "Campo eléctrico"), delegate() { return Chuletas.Properties.Resources.Equation_ElectricField; }),
				new Equation(ml.ml_string(543, "Densidad de corriente"), delegate() { return Chuletas.Properties.Resources.Equation_FlowDensity; }),
				new Equation(ml.ml_string(542, "Ley de Coulomb"), delegate() { return Chuletas.Properties.Resources.Equation_CoulombLaw; }),
				new Equation(ml.ml_string(541, "Ley de Joule"), delegate() { return Chuletas.Properties.Resources.Equation_JouleLaw; }),
				new Equation(ml.ml_string(540, "Resistencia conductor"), delegate() { return Chuletas.Properties.Resources.Equation_ConductorResistance; }),
				new Equation(ml.ml_string(539, "Equivalencia Pi/Radianes"), delegate() { return Chuletas.Properties.Resources.Equation_EquivalentsPiRadians; })
			};
        }

        private delegate string GetMathMLHandler();
	}
}
