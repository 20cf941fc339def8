/*
 * Defines shared enums for an image's change state and the software edition. Neither enum gives
 * explicit values, so each member's integer is its position, counting from zero.
 */
namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// The first member, Unchanged, is the default value of an uninitialised ImageStatus.
    /// </summary>
    public enum ImageStatus
    {
        Unchanged,
        Deleted,
        Added,
        unknwon
    }

    /// <summary>
    /// Adding a member anywhere but the end shifts the integer of every later member.
    /// </summary>
    public enum SoftwareEdition
    {
        Unknown,
        StandardEdition,
        Professional,
        Production,
        Free,
        MkPlus,
        iQ,
        MacsOx,
        MilSoftOx,
        Office,
        Blockdoctor,
        Blockdoctor_SCMC,
        Blockdoctor_SCMC_Pens,
        Base,
        Analysis,
        Author,
        Classic,
        Client,
        Personal,
        Enterprise,
        NonCompanyWithPriceCode,
        XBuilder,
        SynoRa,
        OBedhe
    }

   
}
