/*
 * Writes a document's HTML text as UTF-8 RTF. To read RTF, it uses the Word loader, and if that
 * throws or returns null, it converts the file's text to HTML instead.
 */
using System.Text;
using System.IO;
using System.Html;

namespace Chuletas
{
    class FormatRtf
    {
        public static void Save(Document doc, string path)
        {
            File.WriteAllText(path, Html2rtf.Html2Rtf(doc.Text), Encoding.UTF8);
        }

        public static Document Load(string path)
        {
            Document doc = null;
            try
            {
                doc = FormatWord.Load(path);
            }
            catch { }

            return doc ?? new Document()
            {
                Text1 = HtmlUtilities.Rtf2Html(File.ReadAllText(path, Encoding.Default), null)
            };
        }
    }
}
