/*
 * Holds language text rows and a letter index for them. LanguageIndex reuses ExternalNameIndex but
 * defaults its count to 0 rather than -1. LanguageRow stores one labelled text value with its
 * comment, language name and text type.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
  [System.Serializable()]
  public class LanguageIndex : ExternalNameIndex
  {
    public LanguageIndex() : base(0, ' ') { }

    public LanguageIndex(int count, char c) : base(count, c) { }
  }

  [System.Serializable()]
  public class LanguageRow
  {
    private Types.Enums.TextTypes textType;

    /// <summary>
    /// Chains to the full constructor with -1, empty strings and Undefined. The field initializers
    /// below run first inside that constructor and are then overwritten.
    /// </summary>
    public LanguageRow() : this(-1, "", "", "", "", Types.Enums.TextTypes.Undefined) { }
    private long lID = -1;
    private string strLabel = "";
    private string strComment = "";
    private string strLangName = "";
    private string strValue = "";

    /// <summary>
    /// Assigns every argument as given, including null strings.
    /// </summary>
    public LanguageRow(
      long id,
      string lable,
      string comment,
      string langName,
      string value,
      Types.Enums.TextTypes textType)
    {
      lID = id;
      strLabel = lable;
      strComment = comment;
      strLangName = langName;
      strValue = value;
      this.textType = textType;
    }

    public long ID
    {
      get
      {
        return lID;
      }
      set
      {
        lID = value;
      }
    }

    public string Label
    {
      get
      {
        return strLabel;
      }
      set
      {
        strLabel = value;
      }
    }

    public string Comment
    {
      get
      {
        return strComment;
      }
      set
      {
        strComment = value;
      }
    }

    public string LanguageName
    {
      get
      {
        return strLangName;
      }
      set
      {
        strLangName = value;
      }
    }

    public string Value
    {
      get
      {
        return strValue;
      }
      set
      {
        strValue = value;
      }
    }

    public Types.Enums.TextTypes TextType
    {
      get
      {
        return textType;
      }
      set
      {
        textType = value;
      }
    }
  }
}
