/*
 * A message template with a name, subject, body and default flag, plus static helpers that turn a
 * list of templates into a <msgtemplates> XML fragment and back. ToString writes one <template>
 * element. TemplatesToXml joins those elements after forcing a single default, and XmlToTemplates
 * rebuilds templates from such a fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using EldaNix.Operator.Interfaces;

namespace EldaNix.Branevo.Operator.Settings
{
    public class MessageTemplate : IMessageTemplate
    {
        public string Name { get; set; }
        public string Subject { get; set; }
        public string BodyForXml => _body;

        /// <summary>
        /// Holds the body with line breaks stored as {BR} tokens, and BodyForXml exposes this
        /// stored form.
        /// </summary>
        private string _body;
        public bool IsDefault { get; set; }

        /// <summary>
        /// Converts between real line breaks and {BR} on each access, e.g. setting "Hi" + NewLine +
        /// "Bob" stores "Hi{BR}Bob". A null value throws in the setter.
        /// </summary>
        public string Body
        {
            get { return _body.Replace("{BR}", System.Environment.NewLine); }
            set { _body = value.Replace(System.Environment.NewLine, "{BR}"); }
        }

        public MessageTemplate()
        {
            _body = string.Empty;
            Name = string.Empty;
            Subject = string.Empty;
            IsDefault = false;
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            // Name, subject and body are XML-escaped, so any markup characters inside them are
            // written as entities.
            sb.AppendFormat("<template name=\"{0}\" isDefault=\"{1}\">", System.Security.SecurityElement.Escape(Name), IsDefault);
            sb.AppendFormat("<subject>{0}</subject>", System.Security.SecurityElement.Escape(Subject));
            sb.AppendFormat("<body>{0}</body>", System.Security.SecurityElement.Escape(BodyForXml));
            sb.Append("</template>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns null, not an empty list, when the text is not well-formed XML or a template
        /// lacks a name attribute. A missing isDefault counts as true, and a missing subject or
        /// body becomes empty.
        /// </summary>
        public static List<MessageTemplate> XmlToTemplates(string xml)
        {
            try
            {
                var xmlDoc = XDocument.Parse(xml);

                return xmlDoc.Elements("msgtemplates").Elements("template")
                                     .Select(t => new MessageTemplate
                                     {
                                         Name = t.Attribute("name").Value,
                                         IsDefault = t.Attribute("isDefault")!=null?Convert.ToBoolean(t.Attribute("isDefault").Value):true,
                                         Subject = t.Element("subject")!=null?t.Element("subject").Value:string.Empty,
                                         Body= t.Element("body")!=null ? t.Element("body").Value : string.Empty
                                     }).ToList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Changes the passed templates in place so exactly one is the default: the first flagged
        /// one stays, later ones are cleared, and if none is flagged the last one becomes default.
        /// For example, flags [false, true, true] become [false, true, false], and [false, false]
        /// become [false, true].
        /// </summary>
        public static string TemplatesToXml(List<IMessageTemplate> templates)
        {
            if (templates == null || templates.Count == 0) return string.Empty;
            var sb = new System.Text.StringBuilder("<msgtemplates>");
            bool templateDefFound = false;
            var i = 0;
            foreach (IMessageTemplate t in templates)
            {
                if (templateDefFound)
                    t.IsDefault = false;
                else
                    templateDefFound = t.IsDefault;

                if (i == templates.Count - 1 && !templateDefFound)
                {
                    t.IsDefault = true;
                }

                sb.Append(t.ToString());
                i++;
            }
            sb.Append("</msgtemplates>");
            return sb.ToString();
        }
    }
}
