using System;
using System.Linq;
using System.Xml;
using Quest.Schema.Common.Interfaces;


//// if we change the format of body definitions from definition xml, we should change this file adequately

namespace Quest.Schema.MSSQL.ModelLoad.LoadModel
{
    internal sealed class BodyParseHelper
    {
        /// <summary>
        /// {0} takes an XPath string expression, not a bare name, so names with quotes still match.
        /// </summary>
        const string ComputedColumnBodyInTableValuedFunctionXPath = "/PARSEINFO/CHUNK/CREATE/FUNCTION_BODY/RETURNS/VAR_DECL/TYPE/TABLE/COLUMN_SPEC[QNAME/IDENTIFIER/@value={0}]/GENERATED";

        const string ExecuteAsPrincipalXPath = "/PARSEINFO/CHUNK/CREATE//AUTHID[@type=\"user_name\"]/LITERAL/@value";

        public string GetComputedColumnBodyForTableValuedFunction(string body, string columnName)
        {
            // No body means no computed column text, and the parser is not called.
            if (string.IsNullOrEmpty(body))
            {
                return null;
            }

            XmlDocument doc = GetDoc(body);

            // the name as an XPath string: concat() joins the double quotes it may hold
            string nameLiteral = "concat(\"\", \"" + columnName.Replace("\"", "\", '\"', \"") + "\")";
            // For the name a"b the expression is concat("", "a", '"', "b"). The leading empty
            // string keeps concat at two or more arguments when the name has no quote.
            XmlNode node = doc.SelectSingleNode(string.Format(ComputedColumnBodyInTableValuedFunctionXPath, nameLiteral));

            if (object.ReferenceEquals(node, null))
            {
                throw new ApplicationException("Can't find column's body xml node");
            }

            // The parsed range is narrowed by two characters at the start; for example, offset 40
            // and size 12 read Substring(42, 10). Only spaces and tabs are trimmed, so line breaks
            // stay.
            int bodyOffset = int.Parse(node.Attributes["offset"].Value) + 2; // for white spaces after most close bracket
            int bodySize = int.Parse(node.Attributes["size"].Value) - 2; // for white spaces after most close bracket

            return body.Substring(bodyOffset, bodySize).Trim(' ', '\t');

        }

        public string GetExecuteAsPrincipalName(string body)
        {
            if (string.IsNullOrEmpty(body))
            {
                return null;
            }

            XmlDocument doc = GetDoc(body);

            XmlNode node = doc.SelectSingleNode(ExecuteAsPrincipalXPath);

            if (object.ReferenceEquals(node, null))
            {
                throw new ApplicationException("Can't find execute as node");
            }

            // Strips the enclosing quotes and undoubles inner ones, so the literal 'a''b' gives
            // a'b.
            return node.InnerText.Substring(1, node.InnerText.Length - 2).Replace("''", "'");

        }

        static XmlDocument GetDoc(string body)
        {
            return GlobalServices.Get<Common.Parser.ParserService>(Shared.ProviderPlatforms.MSSQL).GetBodyDoc(body);
        }
    }
}
