/*
 * Defines plain data holders with only auto-properties: an attachment's file name and path, and a
 * column's name, type text and index; the reader class adds no members here.
 */
using System; 
using System.Net.Mail; 
using System.Security.Cryptography;
using System.Drawing.Text;
using Microsoft.Exchange.WebServices.Data;
 
namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
    }

    public class ExMessageAttachment
    {
       public string FileName { get; set; }
       public string FilePath { get; set; }    
    } 

    public class ExSetColumnNameWithIndex
    {
        public int Index { get; set; }
        public string ColumnName { get; set; }
        public string type { get; set; }
    }
}
