namespace GALDELIO.Core.ToolLibrary.Enumerations {
   /// <summary>
   /// available standard materials
   /// to persist the standard materials into database use the following guids instead of string descriptions
   /// this allows to detect standard materials.
   /// </summary>
    public enum StandardMaterials{
        /// <summary>
        /// The GUID, not the member name or numeric value, is what storage keeps, so renaming or
        /// reordering members leaves saved records readable. Changing a GUID breaks recognition of
        /// stored data.
        /// </summary>
        [GUID("75b36904-08a1-40d0-b8e6-c7f96059b6ef")]
        FR4,
        [GUID("5f27caea-1b2b-4cf2-a8a2-8230129ee3f6")]
        AL_EN_AW_6012,
        [GUID("9a0efb42-adac-442c-a140-a877bfd4b2dd")]
        AL_EN_AW_5083,
        [GUID("56451489-d13c-4f59-a19e-53f43b30cd48")]
        POM,
        [GUID("8b0d8c4c-1aca-4e6e-8c3e-06468921da4f")]
        RO4003,
        [GUID("f3ce1a98-2a5a-45a5-9aa5-68f5fe976230")]
        Polyimide,
        /// <summary>
        /// This GUID is upper case while the others are lower case. Any lookup that compares GUID
        /// text must ignore case, or it must parse the GUID first.
        /// </summary>
        [GUID("1BD3B033-A0B7-48d5-927C-C5E743156B38")]
        Pertinex,
        [GUID("1a506e6b-cb3d-4638-983b-6fde351ea0d6")]
        Polyimide_25,
        [GUID("bba22a5b-58cf-44a1-b3a1-2e0239edd3cf")]
        Polyimide_50,
        [GUID("84250b09-36d9-4e0e-bf1b-1a941630712d")]
        Polyimide_75,
        [GUID("a1b4e5b5-2498-496d-bf70-e70cfc109ac2")]
        Polyimide_100,
        [GUID("1f8a7427-12aa-4793-999d-8a9b226276b6")]
        Polyimide_125,
        [GUID("1a5e9ed5-3d20-4031-ac2c-55aa70743330")]
        FR4_CU05,
        [GUID("ae32c210-b52e-4560-a185-abb32f44aa05")]
        FR4_CU18,
        [GUID("3b8e9d6d-6c41-4156-a7bb-8abe66e06199")]
        FR4_CU35,
        [GUID("f12ca570-457f-4020-9217-991fd4ef3fa9")]
        RO_4003_CU35,
        [GUID("37f78942-28ec-4cc4-9c33-fd6ee53fd3cd")]
        NECURON_651,
        /// <summary>
        /// A new material needs a new unique GUID. Reusing one makes two materials
        /// indistinguishable once reloaded.
        /// </summary>
        [GUID("79d49922-791f-4a9d-abf6-9ddaecb74984")]
        NECURON_1300,
        // Materials the 2D base layer (029) names that this library's list does not hold. They
        // carry no GUID, so no stored material matches them.
        Steel,
        AlNi,
        CuInvarCu,
        Aluminium,
        WhiteWax,
        Defoaming,
        FR2,
        FR4Free,
        HF,
        Kapton,
        // The standard material of the product UI layer's (034) 3D material properties; no GUID.
        CFRP_250,
        // Material groups under which the Pritalio UI's insulation (034) chooses its tools; no GUID, as above.
        Standard,
        Ceramic,
        HighFrequency,
        Silver,
        // Names that the product UI layer (034) uses.
        PRESSPAN
    }
}
