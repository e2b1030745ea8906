/*
 * Parses T-SQL text with ScriptDom to answer two questions: what a CREATE body declares, returned
 * as an XML document, and which names a text refers to. GetBodyDoc walks batches and CREATE
 * statements and builds the document through Append. GetObjectIdentifiers uses a syntax-tree
 * visitor when the text parses without errors and otherwise groups raw tokens into dotted names
 * with AddName. The two nested visitors collect EXECUTE AS literals and multi-part names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Parser;

namespace Quest.Schema.MSSQL.Parser
{
    /// <summary>The MSSQL parser service, over Microsoft's T-SQL parser (ScriptDom).</summary>
    public sealed class ParserServiceMSSQL : ParserService
    {
        /// <summary>
        /// Each call builds a new TSql160Parser with quoted identifiers on. Parse errors come back
        /// through errors and are not thrown.
        /// </summary>
        private static TSqlFragment Parse(string text, out IList<ParseError> errors)
        {
            using (var reader = new StringReader(text))
                return new TSql160Parser(true).Parse(reader, out errors);
        }

        /// <summary>PARSEINFO/CHUNK per batch; CHUNK/CREATE per CREATE statement, with its EXECUTE AS principal (AUTHID/LITERAL)
        /// and, for a table-valued function, its columns (FUNCTION_BODY/RETURNS/VAR_DECL/TYPE/TABLE/COLUMN_SPEC) with the offset
        /// and size of their computed part (GENERATED, from AS).</summary>
        public override XmlDocument GetBodyDoc(string body)
        {
            var doc = new XmlDocument();
            var root = Append(doc, doc, "PARSEINFO");
            IList<ParseError> errors;
            // A text that yields no script gives a document holding only the PARSEINFO root.
            var script = Parse(body, out errors) as TSqlScript;
            if (script == null)
                return doc;
            foreach (var batch in script.Batches)
            {
                var chunk = Append(doc, root, "CHUNK");
                // Only statements whose type name starts with Create get a CREATE element, such as
                // CreateProcedureStatement; an ALTER statement in the same batch adds nothing
                // under its CHUNK.
                foreach (var statement in batch.Statements.Where(s => s.GetType().Name.StartsWith("Create")))
                {
                    var create = Append(doc, chunk, "CREATE");
                    var visitor = new ExecuteAsVisitor();
                    statement.Accept(visitor);
                    foreach (var literal in visitor.Literals)
                    {
                        var authId = Append(doc, create, "AUTHID", "type", "user_name");
                        // The literal is requoted with inner quotes doubled, so the value a'b is
                        // written as 'a''b'.
                        Append(doc, authId, "LITERAL", "value", "'" + literal.Value.Replace("'", "''") + "'");
                    }
                    var function = statement as FunctionStatementBody;
                    // Only a multi-statement table-valued function has a
                    // TableValuedFunctionReturnType. Scalar and inline functions stop after their
                    // AUTHID elements.
                    var returns = function == null ? null : function.ReturnType as TableValuedFunctionReturnType;
                    if (returns == null)
                        continue;
                    var table = Append(doc, Append(doc, Append(doc, Append(doc, Append(doc, create, "FUNCTION_BODY"), "RETURNS"), "VAR_DECL"), "TYPE"), "TABLE");
                    foreach (var column in returns.DeclareTableVariableBody.Definition.ColumnDefinitions)
                    {
                        var spec = Append(doc, table, "COLUMN_SPEC");
                        Append(doc, Append(doc, spec, "QNAME"), "IDENTIFIER", "value", column.ColumnIdentifier.Value);
                        var expression = column.ComputedColumnExpression;
                        // A column without a computed expression gets only its QNAME.
                        if (expression == null)
                            continue;
                        var start = expression.FirstTokenIndex;
                        // Walks back from the expression's first token to the AS keyword before
                        // it, so the GENERATED span starts at AS. Reaching index 0 ends the walk
                        // even when no AS is found.
                        while (start > 0 && column.ScriptTokenStream[start].TokenType != TSqlTokenType.As)
                            start--;
                        var offset = column.ScriptTokenStream[start].Offset;
                        var generated = Append(doc, spec, "GENERATED", "offset", offset.ToString());
                        // The size runs from the AS offset to the end of the expression. With AS
                        // at 20 and an expression at 23 of length 3, offset is 20 and size is 6,
                        // covering AS a+b.
                        generated.SetAttribute("size", (expression.StartOffset + expression.FragmentLength - offset).ToString());
                    }
                }
            }
            return doc;
        }

        /// <summary>The multi-part names of the text: object names (tables, procedures, sequences, types), schema-qualified
        /// function calls (and the column or object a method is called on) and column references. A text that is no whole statement (a check's condition) gives the names
        /// its tokens spell (identifiers joined by dots).</summary>
        public override IEnumerable<QName> GetObjectIdentifiers(string text)
        {
            IList<ParseError> errors;
            var fragment = Parse(text, out errors);
            // A text with no parse errors is read from its syntax tree. Any error, such as a bare
            // check condition that is not a whole statement, sends it to the token walk.
            if (errors.Count == 0)
            {
                var visitor = new NameVisitor();
                fragment.Accept(visitor);
                return visitor.Names;
            }
            var names = new List<QName>();
            var parts = new List<string>();
            TSqlParserToken previous = null;
            using (var reader = new StringReader(text))
                foreach (var token in new TSql160Parser(true).GetTokenStream(reader, out errors))
                {
                    // Whitespace is skipped without updating previous, so a . b still joins into
                    // a.b, while a b gives two names.
                    if (token.TokenType == TSqlTokenType.WhiteSpace)
                        continue;
                    if (token.TokenType == TSqlTokenType.Identifier || token.TokenType == TSqlTokenType.QuotedIdentifier)
                    {
                        // An identifier that does not follow a dot starts a new name, so the parts
                        // gathered so far are flushed first.
                        if (previous == null || previous.TokenType != TSqlTokenType.Dot)
                            AddName(names, parts);
                        // DecodeIdentifier removes the brackets or quotes, so [my t] becomes the
                        // part my t.
                        parts.Add(Identifier.DecodeIdentifier(token.Text, out _));
                    }
                    else if (token.TokenType != TSqlTokenType.Dot)
                        AddName(names, parts);
                    previous = token;
                }
            // Flushes a name that runs to the end of the text.
            AddName(names, parts);
            return names;
        }

        private static void AddName(List<QName> names, List<string> parts)
        {
            // An empty parts list adds nothing, so consecutive separators never produce empty
            // names; parts is cleared for the next name either way.
            if (parts.Count > 0)
                names.Add(new QName(parts));
            parts.Clear();
        }

        private static XmlElement Append(XmlDocument doc, XmlNode parent, string name, string attribute = null, string value = null)
        {
            var element = doc.CreateElement(name);
            if (attribute != null)
                element.SetAttribute(attribute, value);
            parent.AppendChild(element);
            return element;
        }

        private sealed class ExecuteAsVisitor : TSqlFragmentVisitor
        {
            public readonly List<Literal> Literals = new List<Literal>();

            /// <summary>
            /// Only the EXECUTE AS 'name' form is kept; CALLER, SELF and OWNER carry no literal.
            /// </summary>
            public override void Visit(ExecuteAsClause node)
            {
                if (node.ExecuteAsOption == ExecuteAsOption.String && node.Literal != null)
                    Literals.Add(node.Literal);
            }
        }

        private sealed class NameVisitor : TSqlFragmentVisitor
        {
            public readonly List<QName> Names = new List<QName>();

            private void Add(IEnumerable<Identifier> parts)
            {
                // A null part becomes an empty string, so the remaining parts keep their positions
                // in the name.
                Names.Add(new QName(parts.Select(part => part == null ? string.Empty : part.Value)));
            }

            public override void Visit(SchemaObjectName node)
            {
                Add(node.Identifiers);
            }

            /// <summary>
            /// Overriding ExplicitVisit without calling the base stops the walk at a built-in type
            /// reference, so names such as int are not reported as objects. User-defined type
            /// references are still visited.
            /// </summary>
            public override void ExplicitVisit(SqlDataTypeReference node)
            {
            }

            public override void Visit(ColumnReferenceExpression node)
            {
                // A column reference without a multi-part identifier, such as a wildcard, adds
                // nothing.
                if (node.MultiPartIdentifier != null)
                    Add(node.MultiPartIdentifier.Identifiers);
            }

            public override void Visit(FunctionCall node)
            {
                var target = node.CallTarget as MultiPartIdentifierCallTarget;
                // Calls without a multi-part target, such as a plain GETDATE(), add no name here.
                if (target == null)
                    return;
                Add(target.MultiPartIdentifier.Identifiers);
                // Both the target and the target followed by the function name are added: dbo.f(1)
                // gives dbo and dbo.f, and c.query(...) gives c and c.query.
                Add(target.MultiPartIdentifier.Identifiers.Concat(new[] { node.FunctionName }));
            }
        }
    }
}
