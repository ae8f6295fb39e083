using System; 
using Microsoft.Isam.Esent.Interop;
using System.Net.Mail; 
using System.Security.Cryptography;
using System.Drawing.Text;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Exchange.WebServices.Autodiscover;
 
namespace MiroVik
{
    public partial class kdsfbjkdgfgdbfdRecs2013
    {
    }

    #region udetdfpmail
    public class ExMessageAttachment
    {
       public string FileName { get; set; }
       public string FilePath { get; set; }    
    } 
    #endregion

    #region newsetcolumnindex
    public class ExSetColumnNameWithIndex
    {
        public int Index { get; set; }
        public string ColumnName { get; set; }
        public string type { get; set; }
    }
    #endregion
}
