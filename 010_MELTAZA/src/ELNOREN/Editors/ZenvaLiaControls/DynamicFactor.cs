namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// The device kinds for which DynamicFactorShadow draws its schematic.
    /// </summary>
    public static class DynamicFactor
    {
        public enum CLegType
        {
            CLegUndefined,
            CLegStandard,
            CLegCompact,
            CLegFacelift,
            CLegCBrace
        }
    }
}
