namespace GALDELIO.Core.Utility
{
    // Names in the language files (<exe>\Lang\*-uilocal.xml) that TranslationController reads:
    // <translations>
    //   <context name="GALDELIO.Core.Utility.SomeClass">
    //     <translate key="KEY"><message>text</message></translate>
    //   </context>
    // </translations>
    // Entries of the context named ALL_CONTEXT_KEYS are found from every context.

    /// <summary>Element names of a language file.</summary>
    internal static class Elem
    {
        public const string CONTEXT = "context";
        public const string TRANSLATE = "translate";
        public const string TRANSLATED_MESSAGE = "message";
    }

    /// <summary>Attribute names of a language file.</summary>
    internal static class Attr
    {
        public const string KEY = "key";
    }

    /// <summary>Contexts of a language file.</summary>
    internal static class Ct
    {
        /// <summary>The attribute of a context element that names the context.</summary>
        public const string LOCALIZATION_CONTEXT = "name";

        /// <summary>The context whose entries every context shares.</summary>
        public const string ALL_CONTEXT_KEYS = "all";
    }
}
