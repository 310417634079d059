// Part of the Kendo.Mvc stand-in: parses the grid's filter string into filter descriptors.
// Grammar: expr := and ("~or~" and)* ; and := term ("~and~" term)* ; term := "(" expr ")" | member "~" op "~" value
// values: 'text' ('' escapes a quote), datetime'yyyy-MM-ddTHH-mm-ss', numbers, true, false, null, undefined.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Kendo.Mvc.Infrastructure
{
    public static class FilterDescriptorFactory
    {
        private static readonly Dictionary<string, FilterOperator> Operators =
            new Dictionary<string, FilterOperator>(StringComparer.OrdinalIgnoreCase)
            {
                ["eq"] = FilterOperator.IsEqualTo,
                ["neq"] = FilterOperator.IsNotEqualTo,
                ["lt"] = FilterOperator.IsLessThan,
                ["lte"] = FilterOperator.IsLessThanOrEqualTo,
                ["gt"] = FilterOperator.IsGreaterThan,
                ["gte"] = FilterOperator.IsGreaterThanOrEqualTo,
                ["startswith"] = FilterOperator.StartsWith,
                ["endswith"] = FilterOperator.EndsWith,
                ["contains"] = FilterOperator.Contains,
                ["doesnotcontain"] = FilterOperator.DoesNotContain,
                ["isnull"] = FilterOperator.IsNull,
                ["isnotnull"] = FilterOperator.IsNotNull,
                ["isempty"] = FilterOperator.IsEmpty,
                ["isnotempty"] = FilterOperator.IsNotEmpty,
                ["isnullorempty"] = FilterOperator.IsNullOrEmpty,
                ["isnotnullorempty"] = FilterOperator.IsNotNullOrEmpty,
            };

        public static IList<IFilterDescriptor> Create(string input)
        {
            var result = new List<IFilterDescriptor>();
            if (string.IsNullOrWhiteSpace(input))
                return result;

            var parser = new Parser(Tokenize(input));
            result.Add(parser.ParseOr());
            if (!parser.AtEnd)
                throw new FormatException("Unexpected text in the filter: " + input);
            return result;
        }

        // Tokens: "(", ")", "~", and atoms; a quoted string keeps its quotes so that the parser knows it.
        private static List<string> Tokenize(string input)
        {
            var tokens = new List<string>();
            var i = 0;
            while (i < input.Length)
            {
                var c = input[i];
                if (c == '(' || c == ')' || c == '~')
                {
                    tokens.Add(c.ToString());
                    i++;
                    continue;
                }

                var atom = new StringBuilder();
                while (i < input.Length && input[i] != '~' && input[i] != ')' && input[i] != '(' && input[i] != '\'')
                    atom.Append(input[i++]);
                if (i < input.Length && input[i] == '\'')
                {
                    // a quoted literal, possibly with a prefix such as datetime'...'
                    atom.Append('\'');
                    i++;
                    while (i < input.Length)
                    {
                        if (input[i] == '\'')
                        {
                            if (i + 1 < input.Length && input[i + 1] == '\'')
                            {
                                atom.Append('\'');
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        atom.Append(input[i++]);
                    }
                    atom.Append('\'');
                }
                tokens.Add(atom.ToString());
            }
            return tokens;
        }

        private class Parser
        {
            private readonly List<string> _tokens;
            private int _position;

            public Parser(List<string> tokens)
            {
                _tokens = tokens;
            }

            public bool AtEnd => _position >= _tokens.Count;

            public IFilterDescriptor ParseOr()
            {
                return ParseLogical(FilterCompositionLogicalOperator.Or, "or", ParseAnd);
            }

            private IFilterDescriptor ParseAnd()
            {
                return ParseLogical(FilterCompositionLogicalOperator.And, "and", ParseTerm);
            }

            private IFilterDescriptor ParseLogical(FilterCompositionLogicalOperator logical, string word, Func<IFilterDescriptor> next)
            {
                var first = next();
                CompositeFilterDescriptor composite = null;
                while (Peek(0) == "~" && string.Equals(Peek(1), word, StringComparison.OrdinalIgnoreCase) && Peek(2) == "~")
                {
                    _position += 3;
                    if (composite == null)
                    {
                        composite = new CompositeFilterDescriptor { LogicalOperator = logical };
                        composite.FilterDescriptors.Add(first);
                    }
                    composite.FilterDescriptors.Add(next());
                }
                return (IFilterDescriptor)composite ?? first;
            }

            private IFilterDescriptor ParseTerm()
            {
                if (Peek(0) == "(")
                {
                    _position++;
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }

                var member = Next();
                Expect("~");
                var operatorName = Next();
                if (!Operators.TryGetValue(operatorName, out var filterOperator))
                    throw new FormatException("Unknown filter operator: " + operatorName);
                Expect("~");
                var value = ParseValue(Next());
                return new FilterDescriptor(member, filterOperator, value);
            }

            private static object ParseValue(string token)
            {
                if (token.StartsWith("'", StringComparison.Ordinal))
                    return token.Substring(1, token.Length - 2);
                if (token.StartsWith("datetime'", StringComparison.OrdinalIgnoreCase))
                {
                    var text = token.Substring(9, token.Length - 10);
                    return DateTime.ParseExact(text, new[] { "yyyy-MM-ddTHH-mm-ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None);
                }
                if (token == "null" || token == "undefined")
                    return null;
                if (token == "true" || token == "false")
                    return token == "true";
                if (decimal.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                    return number;
                return token;
            }

            private string Peek(int offset)
            {
                return _position + offset < _tokens.Count ? _tokens[_position + offset] : null;
            }

            private string Next()
            {
                if (AtEnd)
                    throw new FormatException("The filter ends too early.");
                return _tokens[_position++];
            }

            private void Expect(string token)
            {
                if (Next() != token)
                    throw new FormatException("Expected '" + token + "' in the filter.");
            }
        }
    }
}
