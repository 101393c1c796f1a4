// Stand-in for the computation query service: it evaluates arithmetic and answers nothing else.
// GET http://api.wolframalpha.com/v2/query?input=QUERY&appid=ID&format=plaintext answers
// <queryresult success="true" error="false"><pod title="Input"><subpod><plaintext>QUERY</plaintext></subpod></pod>
// <pod title="Result" primary="true"><subpod><plaintext>VALUE</plaintext></subpod></pod></queryresult>;
// success="false" when the input is not arithmetic; error="true" with <error><msg>…</msg></error> without input or appid.
using System;
using System.Globalization;
using System.Xml;

namespace Server
{
    internal static class Compute
    {
        public static Response Query(Request r)
        {
            string input = (r.Query["input"] ?? "").Trim();
            var xml = new XmlDocument();
            XmlElement root = (XmlElement)xml.AppendChild(xml.CreateElement("queryresult"));
            if (input.Length == 0 || string.IsNullOrEmpty(r.Query["appid"]))
            {
                root.SetAttribute("success", "false");
                root.SetAttribute("error", "true");
                // The public service also puts a numeric code element beside msg in its error, but
                // this stub writes only msg.
                root.AppendChild(xml.CreateElement("error")).AppendChild(xml.CreateElement("msg")).InnerText =
                    input.Length == 0 ? "Missing input" : "Invalid appid";
                return Response.Xml(xml);
            }

            double value;
            bool success = Expression.TryEvaluate(input, out value);
            root.SetAttribute("success", success ? "true" : "false");
            root.SetAttribute("error", "false");
            if (success)
            {
                AddPod(root, "Input", null, input);
                AddPod(root, "Result", "true", Format(value));
            }
            return Response.Xml(xml);
        }

        static void AddPod(XmlElement root, string title, string primary, string text)
        {
            XmlDocument xml = root.OwnerDocument;
            XmlElement pod = (XmlElement)root.AppendChild(xml.CreateElement("pod"));
            // Pods carry only title and primary here; the public service also gives each pod
            // further attributes such as id.
            pod.SetAttribute("title", title);
            if (primary != null)
                pod.SetAttribute("primary", primary);
            pod.AppendChild(xml.CreateElement("subpod")).AppendChild(xml.CreateElement("plaintext")).InnerText = text;
        }

        static string Format(double value)
        {
            if (double.IsInfinity(value) || double.IsNaN(value))
                return "undefined";
            return Math.Round(value, 10).ToString("0.##########", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Numbers (point or comma decimals), + - * × / ÷ ^, brackets, unary minus, pi, e and the
        /// functions sqrt sin cos tan log (base 10) ln exp abs (radians).
        /// </summary>
        private class Expression
        {
            private readonly string _text;
            private int _pos;

            private Expression(string text)
            {
                _text = text.ToLowerInvariant();
            }

            public static bool TryEvaluate(string text, out double value)
            {
                var parser = new Expression(text);
                try
                {
                    value = parser.Sum();
                    parser.Skip();
                    // Leftover text makes the query fail, so implied products such as 2pi, which
                    // the public service accepts, come back with success false.
                    return parser._pos == parser._text.Length;
                }
                catch (FormatException)
                {
                    value = 0;
                    return false;
                }
            }

            private void Skip()
            {
                while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                    _pos++;
            }

            private bool Take(char c)
            {
                Skip();
                if (_pos < _text.Length && _text[_pos] == c)
                {
                    _pos++;
                    return true;
                }
                return false;
            }

            private double Sum()
            {
                double value = Product();
                while (true)
                {
                    if (Take('+')) value += Product();
                    else if (Take('-')) value -= Product();
                    else return value;
                }
            }

            private double Product()
            {
                double value = Power();
                while (true)
                {
                    if (Take('*') || Take('×')) value *= Power();
                    else if (Take('/') || Take('÷')) value /= Power();
                    else return value;
                }
            }

            private double Power()
            {
                double value = Unary();
                return Take('^') ? Math.Pow(value, Power()) : value;
            }

            private double Unary()
            {
                if (Take('-')) return -Unary();
                if (Take('+')) return Unary();
                return Atom();
            }

            private double Atom()
            {
                Skip();
                if (Take('('))
                {
                    double inner = Sum();
                    if (!Take(')')) throw new FormatException();
                    return inner;
                }
                int start = _pos;
                if (_pos < _text.Length && char.IsLetter(_text[_pos]))
                {
                    while (_pos < _text.Length && char.IsLetter(_text[_pos]))
                        _pos++;
                    string name = _text.Substring(start, _pos - start);
                    if (name == "pi") return Math.PI;
                    if (name == "e") return Math.E;
                    double arg = Atom();
                    switch (name)
                    {
                        case "sqrt": return Math.Sqrt(arg);
                        case "sin": return Math.Sin(arg);
                        case "cos": return Math.Cos(arg);
                        case "tan": return Math.Tan(arg);
                        // log is base 10 here, whereas the public service reads log as the natural
                        // logarithm.
                        case "log": return Math.Log10(arg);
                        case "ln": return Math.Log(arg);
                        case "exp": return Math.Exp(arg);
                        case "abs": return Math.Abs(arg);
                        default: throw new FormatException();
                    }
                }
                while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.' || _text[_pos] == ','))
                    _pos++;
                double number;
                if (!double.TryParse(_text.Substring(start, _pos - start).Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                    throw new FormatException();
                return number;
            }
        }
    }
}
