/*
 * Holds one presence entry (an identifier, its status, a default flag and a requested device
 * action) and converts arrays of such entries to and from XML text. Equality and hashing use only
 * Identifier and Status, so entries with different Uid, IsDefault or Action still compare equal.
 * GenerateXML writes a StatusDataArray element whose children come from each entry's ToXml.
 * ParseXML reads that layout back and returns null when the text cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using EldaNix.Presence.Base.Enums;

namespace EldaNix.Presence.Base.Model
{
    /// <summary>
    /// Status structure. Use this object as a immutable object.
    /// </summary>
    public class StatusData : IEquatable<StatusData>, ICloneable
    {
        /// <summary>
        /// identifier of StatusData object
        /// </summary>
        public string Uid { get; set; }
        /// <summary>
        /// identifier of you.
        /// </summary>
        public string Identifier { get; set; }

        public StatusInfo Status { get; set; }
        /// <summary>
        /// if this object is default or not.
        /// </summary>
        public bool IsDefault { get; set; }
        /// <summary>
        /// What the receiver is asked to do with this device, e.g. start monitoring it.
        /// </summary>
        public DeviceActions Action { get; set; }

        /// <summary>
        /// プレゼンス情報オブジェクトを初期化する
        /// </summary>
        public StatusData()
            : this(string.Empty, StatusInfo.Empty)
        {
        }

        /// <summary>
        /// プレゼンス情報オブジェクトを初期化する
        /// </summary>
        /// <param name="identifier">識別子</param>
        /// <param name="status">StatusInfoオブジェクト</param>
        public StatusData(string identifier, StatusInfo status)
        {
            // Each construction gets a fresh GUID, so two entries built from the same identifier
            // and status differ in Uid but are still equal under Equals.
            Uid = Guid.NewGuid().ToString();
            Identifier = identifier;
            Status = status;
        }

        /// <summary>
        /// このオブジェクトが等しいかどうか判断する
        /// </summary>
        /// <param name="other">判断するオブジェクト</param>
        /// <returns>等しい場合は true</returns>
        public bool Equals(StatusData other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Uid, IsDefault and Action are left out of the comparison, and object.Equals lets
            // either field be null on both sides.
            return object.Equals(other.Identifier, this.Identifier) && object.Equals(other.Status, this.Status);
        }

        /// <summary>
        /// Returns true when the lists share at least one item; for example a = {"x","y"} and b =
        /// {"y"} gives true. Two null lists count as matching, but one null list does not.
        /// </summary>
        public static bool Contains(List<string> a, List<string> b)
        {
            if (a == null && b == null)
                return true;
            if (a == null)
                return false;
            if (b == null)
                return false;
            // An empty list never matches, even when both lists are empty.
            if (a.Count == 0 || b.Count == 0)
                return false;

            foreach (var item in a)
            {
                if (b.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The check needs the exact type, so a derived instance passed as object is unequal
            // here, even though Equals(StatusData) would compare its fields.
            if (obj.GetType() != typeof(StatusData))
                return false;
            return Equals((StatusData)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal entries get equal hash codes;
            // multiplying by 397 before the XOR keeps swapped field hashes from cancelling out.
            var result = this.Identifier.GetHashCode();
            result = (result * 397) ^ (this.Status != null ? this.Status.GetHashCode() : 0);
            return result;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
        public StatusData Clone()
        {
            // The copy is shallow: it keeps the same Uid and shares the same Status instance.
            return (StatusData)this.MemberwiseClone();
        }

        public static bool operator ==(StatusData left, StatusData right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before it calls the
            // overridden Equals.
            return object.Equals(left, right);
        }
        public static bool operator !=(StatusData left, StatusData right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format("Identifier: {0}, Status: {1}", this.Identifier, this.Status);
        }
        public virtual string ToXml()
        {
            // IsDefault is written with bool formatting as "True" or "False", which
            // Convert.ToBoolean in ParseXML accepts.
            return string.Format("<StatusData identifier=\"{0}\" isDefault=\"{1}\">{2}</StatusData>",
                XmlString.HtmlEncode(this.Identifier), this.IsDefault, this.Status.ToXml());
        }
        public static string GenerateXML(StatusData[] items, string encodingName, bool addXmlHeader)
        {
            var sb = new StringBuilder();
            if (addXmlHeader)
            {
                // A null or empty encoding name falls back to utf-8 in the declaration.
                sb.AppendFormat("<?xml version=\"1.0\" encoding=\"{0}\"?>", (string.IsNullOrEmpty(encodingName)) ? "utf-8" :  encodingName);
            }
            // A null or empty array still yields a valid element, with count 0 and no children.
            if (items == null || items.Length < 1)
            {
                sb.AppendLine("<StatusDataArray count=\"0\" />");
            }
            else
            {
                sb.AppendFormat("<StatusDataArray count=\"{0}\">{1}", items.Length, System.Environment.NewLine);
                foreach (var item in items)
                {
                    sb.AppendLine(item.ToXml());
                }
                sb.AppendLine("</StatusDataArray>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// XMLをパースしてStatusDataオブジェクトを返す
        /// </summary>
        /// <param name="xmldata">XML data</param>
        /// <returns>成功すると配列を。失敗すると null を返す。</returns>
        public static StatusData[] ParseXML(string xmldata)
        {
            try
            {
                // Elements("StatusDataArray") is evaluated on the document, so it only matches
                // when StatusDataArray is the root element.
                var xml = System.Xml.Linq.XDocument.Parse(xmldata);
                return xml.Elements("StatusDataArray").Elements("StatusData").Select(c =>
                    {
                        // Each missing attribute falls back to a default (an empty identifier,
                        // false, or the enum's None or Unknown member). Status is read from the
                        // first child node, but only when that node is an element; otherwise an
                        // empty StatusInfo is used. An enum name that Enum.Parse does not
                        // recognise throws, and the catch below turns this into a null result for
                        // the whole array.
                        return new StatusData()
                        {
                            Identifier = c.Attribute("identifier")?.Value ?? string.Empty,
                            IsDefault = Convert.ToBoolean(c.Attribute("isDefault")?.Value ?? "False"),
                            Status =
                                (c.FirstNode is System.Xml.Linq.XElement)
                                ? new StatusInfo(
                                    (StatusType)Enum.Parse(typeof(StatusType), ((System.Xml.Linq.XElement)c.FirstNode).Attribute("dt")?.Value ?? StatusType.None.ToString()),
                                    (TelStatus)Enum.Parse(typeof(TelStatus), ((System.Xml.Linq.XElement)c.FirstNode).Attribute("ts")?.Value ?? TelStatus.Tel_Unknown.ToString()),
                                    (DataStatus)Enum.Parse(typeof(DataStatus), ((System.Xml.Linq.XElement)c.FirstNode).Attribute("ds")?.Value ?? DataStatus.Data_Unknown.ToString()),
                                    (ForwardStatus)Enum.Parse(typeof(ForwardStatus), ((System.Xml.Linq.XElement)c.FirstNode).Attribute("fs")?.Value ?? ForwardStatus.Fwd_Unknown.ToString()),
                                    ((System.Xml.Linq.XElement)c.FirstNode).Value,
                                    GetWhereValue(c))
                                : new StatusInfo()
                        };
                    }).ToArray();
            }
            catch (Exception ex)
            {
                // Failures are only traced, so callers must check for null rather than expect an
                // exception.
                System.Diagnostics.Trace.WriteLine("Error parsing XML: ");
                System.Diagnostics.Trace.WriteLine(ex);
            }
            return null;
        }

        /// <summary>
        /// where 属性の値を読込む
        /// </summary>
        /// <param name="c">XElement</param>
        /// <returns>参照元を返す</returns>
        private static string GetWhereValue(System.Xml.Linq.XElement c)
        {
            // The caller has already checked that the first child node is an element, so this cast
            // holds. A missing where attribute becomes an empty string.
            var attribute = ((XElement)c.FirstNode).Attribute("where");

            return attribute != null ? attribute.Value : string.Empty;
        }
    }
}
