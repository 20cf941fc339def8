namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// A saved group whose members come from a stored query.
    /// </summary>
    public interface ISmartGroups
    {
        string Comment { get; }

        bool Selected { get; set; }

        int Sort { get; }

        bool NoDelete { get; }

        int TranslationId { get; }

        /// <summary>
        /// Query text defining the group's members.
        /// </summary>
        string SqlCommand { get; }

        /// <summary>
        /// Settable, so the same group can be scoped to a different home company.
        /// </summary>
        int HomeCompanyId { get; set; }

        /// <summary>
        /// The edition the group is shown in.
        /// </summary>
        SoftwareEdition SwEdition { get; }
    }

}
