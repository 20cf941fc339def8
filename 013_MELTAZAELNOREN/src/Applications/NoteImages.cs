/*
 * Fetches the images that belong to a patient or a job: each wrapper builds an Images query with
 * an Owner string and OwnerID, and GetImages hands it to dl.ImageGet and copies the array into a
 * list.
 */
using System.Collections.Generic;
using MELTAZA.ELNOREN.DataLayer;

namespace MELTAZA.ELNOREN.Applications
{
    internal class NoteImages
    {

        public NoteImages()
        {
        }

        public static List<IImages> GetPatientImages(int patientID, IAlveRix dl)
        {
            IImages i = new Images();
            i.Owner = "Patient";
            i.OwnerID = patientID;

            return GetImages(i, dl);
        }

        public static List<IImages> GetJobImages(int jobID, IAlveRix dl)
        {
            IImages i = new Images();
            i.Owner = "JobIndex";
            i.OwnerID = jobID;

            return GetImages(i, dl);
        }

        public static List<IImages> GetImages(IImages io, IAlveRix dl)
        {
            List<IImages> imageList = null;
            IImages[] iArray = dl.ImageGet(io) as IImages[];

            // A result that is not an IImages[], or one with no elements, yields null rather than
            // an empty list.
            if ((iArray != null) && (iArray.Length > 0))
            {
                imageList = new List<IImages>();

                for (int i = 0; i < iArray.Length; i++)
                {
                    imageList.Add(iArray[i]);
                }
            }

            return imageList;
        }
    }
}
