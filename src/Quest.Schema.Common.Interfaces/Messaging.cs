/*
 * Messages are built in two steps: a MessageInfo gives the code and a text with placeholders such
 * as {Obj}, and each Message adds named arguments through chained Add calls. ToString puts the
 * argument values into the text, and enumerating a Message yields its arguments in the order they
 * were added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>A kind of message: its code and text; the text names the arguments in braces, as {Obj}.</summary>
    public sealed class MessageInfo
    {
        public MessageInfo(string code, string text)
        {
            Code = code;
            Text = text;
        }

        public string Code { get; }

        public string Text { get; }
    }

    /// <summary>A message of the load, with its arguments.</summary>
    public sealed class Message : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> m_arguments = new List<KeyValuePair<string, object>>();

        public Message(MessageInfo info)
        {
            Info = info;
        }

        public MessageInfo Info { get; }

        public Message Add(string argument, object value)
        {
            m_arguments.Add(new KeyValuePair<string, object>(argument, value));
            return this;
        }

        public override string ToString()
        {
            // Arguments are replaced in the order they were added, so with duplicate names only
            // the first one fills the placeholder. A placeholder with no argument stays as
            // written, and a null value removes it: "{Obj} is missing" with Obj = "t1" gives "t1
            // is missing".
            return m_arguments.Aggregate(Info.Text, (text, argument) => text.Replace("{" + argument.Key + "}", argument.Value?.ToString()));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return m_arguments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
