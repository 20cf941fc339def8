using System.Collections;
using System.Drawing;

namespace MELTAZA.ELNOREN.Applications
{
    /// <summary>
    /// the plugins creates same list of jobtype descriptions.
    /// each jobtype contains name and images
    /// </summary>
    public interface IJobTypeDescription : IEnumerable
    {
        /// <summary>
        /// jobtype
        /// </summary>
        string JobType { get; }

        /// <summary>
        /// 16x16
        /// </summary>
        Image Icon16x16 { get; }
        /// <summary>
        /// 18x18
        /// </summary>
        Image Icon18x18 { get; }
        /// <summary>
        /// 64x64
        /// </summary>
        Image Icon64x64 { get; }
        /// <summary>
        /// 64x64
        /// </summary>
        Image Foto64x64 { get; }

    }

}
