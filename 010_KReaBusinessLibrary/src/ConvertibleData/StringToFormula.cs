/*
 * Evaluates typed formulas by recursive descent, computing the value while reading instead of
 * building a tree. EvalWithException makes a Parser and calls ParseExpression. That call descends
 * through ParseTerm, ParseUnary and ParsePower to ParsePrimary, so deeper calls bind tighter. The
 * parser's only state is a read position that every method advances and none moves back. Malformed
 * text ends in a FormatException.
 */
using System;
using System.Globalization;

namespace KReaBusinessLibrary.ConvertibleData
{
    /// <summary>
    /// Evaluates a formula typed in a data field, such as "2*3.5", "(1+2)^2" or "sin(36)/2":
    /// + - * / ^, parentheses, the constants pi and e and the functions sin, cos, tan, asin, acos,
    /// atan (radians), sqrt, abs, exp, ln and log (base 10). Numbers use the current culture's
    /// decimal separator or the point.
    /// </summary>
    public static class StringToFormula
    {
        /// <summary>
        /// Value of the formula; throws a FormatException when the text is not a formula.
        /// </summary>
        public static double EvalWithException(string formula)
        {
            // A null formula throws ArgumentNullException, not the FormatException given for bad
            // text.
            if (formula == null)
            {
                throw new ArgumentNullException(nameof(formula));
            }
            var parser = new Parser(formula);
            double value = parser.ParseExpression();
            // ParseExpression stops at the first character it cannot use, so leftovers such as the
            // "pi" in "2pi" or the ')' in "2)" would be dropped without this check; only trailing
            // spaces pass.
            parser.SkipSpaces();
            if (!parser.AtEnd)
            {
                throw new FormatException("Unexpected character in formula: " + formula);
            }
            return value;
        }

        private class Parser
        {
            private readonly string _text;
            /// <summary>
            /// Index of the next unread character; AtEnd compares it with the text length.
            /// </summary>
            private int _pos;

            public Parser(string text)
            {
                _text = text;
            }

            public bool AtEnd
            {
                get { return _pos >= _text.Length; }
            }

            public void SkipSpaces()
            {
                while (!AtEnd && char.IsWhiteSpace(_text[_pos]))
                {
                    _pos++;
                }
            }

            /// <summary>
            /// Consumes c only when it is the next non-space character; on a miss only spaces are
            /// skipped, so the caller can try another operator.
            /// </summary>
            private bool Accept(char c)
            {
                SkipSpaces();
                if (!AtEnd && _text[_pos] == c)
                {
                    _pos++;
                    return true;
                }
                return false;
            }

            // expression := term (('+' | '-') term)*
            public double ParseExpression()
            {
                double value = ParseTerm();
                while (true)
                {
                    if (Accept('+'))
                    {
                        value += ParseTerm();
                    }
                    else if (Accept('-'))
                    {
                        value -= ParseTerm();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            // term := unary (('*' | '/') unary)*
            private double ParseTerm()
            {
                double value = ParseUnary();
                while (true)
                {
                    if (Accept('*'))
                    {
                        value *= ParseUnary();
                    }
                    else if (Accept('/'))
                    {
                        // Dividing by zero follows double arithmetic and throws nothing: "1/0"
                        // returns positive infinity.
                        value /= ParseUnary();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            // unary := ('+' | '-') unary | power
            private double ParseUnary()
            {
                // A sign applies to a whole power, so "-2^2" gives -(2^2) = -4; signs may repeat,
                // as in "--3" = 3.
                if (Accept('-'))
                {
                    return -ParseUnary();
                }
                if (Accept('+'))
                {
                    return ParseUnary();
                }
                return ParsePower();
            }

            // power := primary ('^' unary)?   (right associative)
            private double ParsePower()
            {
                double value = ParsePrimary();
                if (Accept('^'))
                {
                    // The exponent is read by ParseUnary, which allows a sign and makes ^ right
                    // associative: "2^3^2" gives 2^(3^2) = 512 and "2^-1" gives 0.5.
                    value = Math.Pow(value, ParseUnary());
                }
                return value;
            }

            private double ParsePrimary()
            {
                SkipSpaces();
                if (Accept('('))
                {
                    double inner = ParseExpression();
                    if (!Accept(')'))
                    {
                        throw new FormatException("Missing ')' in formula: " + _text);
                    }
                    return inner;
                }
                // Reached when an operand is still expected at the end of the text, as in "2+" or
                // an empty formula.
                if (AtEnd)
                {
                    throw new FormatException("Incomplete formula: " + _text);
                }
                char c = _text[_pos];
                if (char.IsLetter(c))
                {
                    return ParseName();
                }
                return ParseNumber();
            }

            private double ParseName()
            {
                int start = _pos;
                // Names take letters and digits, so "log10(100)" reads as the name log10 and fails
                // as an unknown function.
                while (!AtEnd && char.IsLetterOrDigit(_text[_pos]))
                {
                    _pos++;
                }
                string name = _text.Substring(start, _pos - start).ToLowerInvariant();
                switch (name)
                {
                    case "pi":
                        return Math.PI;
                    case "e":
                        return Math.E;
                }
                // Only constants may stand without '('; "e(2)" returns e here, leaves "(2)" unread
                // and fails at the end.
                if (!Accept('('))
                {
                    throw new FormatException("Unknown name in formula: " + name);
                }
                double arg = ParseExpression();
                if (!Accept(')'))
                {
                    throw new FormatException("Missing ')' in formula: " + _text);
                }
                switch (name)
                {
                    case "sin": return Math.Sin(arg);
                    case "cos": return Math.Cos(arg);
                    case "tan": return Math.Tan(arg);
                    case "asin": return Math.Asin(arg);
                    case "acos": return Math.Acos(arg);
                    case "atan": return Math.Atan(arg);
                    case "sqrt": return Math.Sqrt(arg);
                    case "abs": return Math.Abs(arg);
                    case "exp": return Math.Exp(arg);
                    case "ln": return Math.Log(arg);
                    case "log": return Math.Log10(arg);
                    default:
                        throw new FormatException("Unknown function in formula: " + name);
                }
            }

            private double ParseNumber()
            {
                string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                int start = _pos;
                // The point and each character of the culture's decimal separator count as part of
                // the number, so with a comma separator "1,5" and "1.5" both give 1.5; "1.2.3" is
                // scanned as one token and rejected by double.Parse.
                while (!AtEnd && (char.IsDigit(_text[_pos]) || _text[_pos] == '.' || separator.IndexOf(_text[_pos]) >= 0))
                {
                    _pos++;
                }
                // Exponent: 1.4E5, 2e-3
                if (_pos > start && !AtEnd && (_text[_pos] == 'e' || _text[_pos] == 'E')
                    && _pos + 1 < _text.Length && (char.IsDigit(_text[_pos + 1]) || ((_text[_pos + 1] == '-' || _text[_pos + 1] == '+') && _pos + 2 < _text.Length && char.IsDigit(_text[_pos + 2]))))
                {
                    // Skips the 'e' and its first digit or sign together, since the test above
                    // proved a digit follows; "2e" keeps the 'e' unread, so it fails at the end.
                    _pos += 2;
                    while (!AtEnd && char.IsDigit(_text[_pos]))
                    {
                        _pos++;
                    }
                }
                // Nothing numeric here, such as the ')' in "()" or a leading '*', ends in this
                // error.
                if (_pos == start)
                {
                    throw new FormatException("Number expected in formula: " + _text);
                }
                string number = _text.Substring(start, _pos - start).Replace(separator, ".");
                // The separator becomes a point so the invariant culture can parse it, with
                // NumberStyles.Float accepting the exponent.
                return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }
}
