using System;

/// <summary>
/// Marks a label whose text is localised through LanguageManager. Nothing reads it.
/// </summary>
public class TranslateTextAttribute : Attribute
{
}
