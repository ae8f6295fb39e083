/*
 * Holds one folder record's string fields and sequence number together with a Windows Forms tree
 * node and a list of message headers, with no behaviour of its own.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiroVik
{
  public class ExMailBoxFolderTreeClass
  {
    public long SEQEX_AUTONO { get; set; }

    public string STATUS { get; set; }

    public string LEVEL { get; set; }

    public string ID { get; set; }

    public string REFID { get; set; }

    public string PID { get; set; }

    public string FOLDER_NAME { get; set; }

    public string CLSTYPE { get; set; }

    public string MailBoxID { get; set; }

    public TreeNode FolderTreeNode { get; set; }

    public List<ExMailHeaderClass> MessageHeaderList { get; set; }

    /// <summary>
    /// Sets nothing, so FolderTreeNode, MessageHeaderList and the string properties stay null until
    /// a caller assigns them.
    /// </summary>
    public ExMailBoxFolderTreeClass()
    {
    }
  }
}
