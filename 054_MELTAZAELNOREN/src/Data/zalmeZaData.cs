/*
 * Plain data holder for one text entry with a numeric ID, a string ID, the text and its language;
 * the ID starts at -1 and the strings start empty rather than null, and each property simply reads
 * and writes its field.
 */
namespace MELTAZA.ELNOREN.Data
{
    public class zalmeZaData
    {
        int id = -1;
        string strid = string.Empty;
        string text = string.Empty;
        string lang = string.Empty;

        public int ID
        {
            get 
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string strID
        {
            get
            {
                return strid;
            }
            set
            {
                strid = value;
            }
        }

        public string Text
        {
            get 
            { 
                return text; 
            }
            set 
            { 
                text = value; 
            }
        }

        public string Language
        {
            get 
            { 
                return lang; 
            }
            set 
            {
                lang = value; 
            }
        }
    }

}
