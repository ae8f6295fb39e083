using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Management.Automation;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using CWXPNxHTHutq9WfIFy;

namespace MiroVik
{
    public partial class ExchangeEdbReader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BuildColumnReaders(Microsoft.Isam.Esent.Interop.JET_SESID session, Microsoft.Isam.Esent.Interop.JET_DBID dbid, string tableName, string[] columnNames, ref List<Func<Microsoft.Isam.Esent.Interop.JET_SESID, Microsoft.Isam.Esent.Interop.JET_TABLEID, string>> readers, ref object lastColumnId, ref Hashtable columnIndexes, bool includeLastContentColumn)
        {
            int cnt = 0;
            try
            {
                ColumnsWithIndex = new List<ExSetColumnNameWithIndex>();

                long numofrec = 0;
                foreach (Microsoft.Isam.Esent.Interop.ColumnInfo cl in Microsoft.Isam.Esent.Interop.Api.GetTableColumns(session, dbid, tableName))
                {

                    if (numofrec == columnNames.Length)
                        break;
                    ExSetColumnNameWithIndex li = new ExSetColumnNameWithIndex();
                    for (int ij = 0; ij < columnNames.Length; ij++)
                    {
                        string k = columnNames[ij];

                        var columnName = cl.Name.ToString().ToLower();
                        var ColumnToFind = k.Trim().ToLower();
                        if (ColumnToFind == columnName)
                        {
                            if (columnIndexes != null)
                            {
                                if (columnIndexes[ColumnToFind] == null)
                                {
                                    columnIndexes.Add(ColumnToFind, (cnt.ToString()));
                                }
                            }
                            li.ColumnName = cl.Name; ; li.Index = cnt; cnt++; numofrec++;
                            Microsoft.Isam.Esent.Interop.JET_COLUMNID? columnid = cl.Columnid;
                            lastColumnId = columnid;

                            switch (cl.Coltyp)
                            {

                                case Microsoft.Isam.Esent.Interop.JET_coltyp.Bit:
                                    {
                                        li.type = "JET_coltyp.Bit";
                                        readers.Add((sesid, tableid) => { var bit = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBoolean(sesid, tableid, columnid.Value); return (bit == null ? "" : Convert.ToInt16(bit.Value).ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.UnsignedByte:
                                    {
                                        li.type = "JET_coltyp.UnsignedByte";
                                        readers.Add((sesid, tableid) => { var bt = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsByte(sesid, tableid, columnid.Value); return (bt.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.Short:
                                    {
                                        li.type = "JET_coltyp.Short";
                                        readers.Add((sesid, tableid) => { var i16 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt16(sesid, tableid, columnid.Value); return (i16.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.Long:
                                    {
                                        li.type = "JET_coltyp.Long";
                                        readers.Add((sesid, tableid) => { var i32 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); return (i32.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.Currency:
                                case Microsoft.Isam.Esent.Interop.Vista.VistaColtyp.LongLong:
                                    {
                                        li.type = "JET_coltyp.Currency";
                                        readers.Add((sesid, tableid) => { var i64 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt64(sesid, tableid, columnid.Value); return (i64.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.IEEESingle:
                                    {
                                        li.type = "JET_coltyp.IEEESingle";
                                        readers.Add((sesid, tableid) => { var f32 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsFloat(sesid, tableid, columnid.Value); return (f32.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.IEEEDouble:
                                    {
                                        li.type = "JET_coltyp.IEEEDouble";
                                        readers.Add((sesid, tableid) => { double as8; byte[] buf = new byte[8]; int count3 = 0; Microsoft.Isam.Esent.Interop.Api.RetrieveColumn(sesid, tableid, columnid.Value, buf, 8, out count3, Microsoft.Isam.Esent.Interop.RetrieveColumnGrbit.None, null); Swap(ref buf); as8 = BitConverter.ToDouble(buf, 0); var x = as8; return (x.ToString()); });

                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.DateTime:
                                    {
                                        li.type = "JET_coltyp.DateTime";
                                        if (ExVersion == 2013)
                                        {
                                            readers.Add((sesid, tableid) => { string s = ""; var c = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsDateTime(sesid, tableid, columnid.Value); if (c != null) s = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12256) + c.Value.ToString(); return s; });
                                            continue;
                                        }
                                        readers.Add((sesid, tableid) => { string s = ""; var c = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsDateTime(sesid, tableid, columnid.Value); if (c != null) s = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12256) + c.Value.ToString(); return s; });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.Text:
                                    {
                                        li.type = "JET_coltyp.Text";
                                        Encoding encoding = ((int)cl.Cp) == 1200 ? Encoding.Unicode : Encoding.GetEncoding((int)cl.Cp);
                                        if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14976))
                                        {
                                            readers.Add((sesid, tableid) => { var str = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(sesid, tableid, columnid.Value); if (str == null) return (""); return (str); });
                                            continue;
                                        }

                                        readers.Add((sesid, tableid) => { var str = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(sesid, tableid, columnid.Value, encoding); if (str == null) return (""); return (str); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.JET_coltyp.LongText:
                                    {
                                        li.type = "JET_coltyp.LongText";
                                        Encoding encodinglngtext = ((int)cl.Cp) == 1200 ? Encoding.Unicode : Encoding.GetEncoding((int)cl.Cp);
                                        if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14976))
                                        {
                                            readers.Add((sesid, tableid) => { var bin_buf = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBytes(sesid, tableid, columnid.Value); if (bin_buf == null) return (""); return (Encoding.Unicode.GetString(bin_buf)); });
                                            continue;
                                        }

                                        readers.Add((sesid, tableid) => { var str = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(sesid, tableid, columnid.Value, encodinglngtext); if (str == null) return (""); return (str); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.Vista.VistaColtyp.UnsignedLong:
                                    {
                                        li.type = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15010);
                                        readers.Add((sesid, tableid) => { var u32 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsUInt32(sesid, tableid, columnid.Value); return (u32.ToString()); });
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.Vista.VistaColtyp.GUID:
                                    {
                                        li.type = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15018);
                                        if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15026))
                                        {
                                            readers.Add((sesid, tableid) => { var s = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsGuid(sesid, tableid, columnid.Value); return (s.ToString()); });
                                        }
                                        else
                                        {
                                            readers.Add((sesid, tableid) => { var s = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsGuid(sesid, tableid, columnid.Value); return (s.ToString()); });
                                        }
                                        continue;
                                    }
                                case Microsoft.Isam.Esent.Interop.Vista.VistaColtyp.UnsignedShort:
                                    {
                                        li.type = AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15040);
                                        readers.Add((sesid, tableid) => { var u16 = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsUInt16(sesid, tableid, columnid.Value); return (u16.ToString()); });
                                        continue;
                                    }
                            }
                            if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13656) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15048) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14340) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15060) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15074) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15088) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15102) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15116) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15130))
                            {
                                readers.Add((sesid, tableid) => { var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); var s = ""; if (dr != null) s = GetRuleType(dr.Value); return (s); });
                            }
                            else if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15144) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15172) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15194) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15220))
                            {
                                readers.Add((sesid, tableid) => { var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); var s = ""; if (dr != null) s = GetPRVALC(dr.Value); return (s); });
                            }
                            else
                            {
                                if (!(tableName.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15248))))
                                {
                                    if (tableName.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15270)) || tableName.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14452)))
                                    {
                                        if (tableName.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15270)) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15060))
                                        {
                                            if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15280))
                                            {
                                                readers.Add((sesid, tableid) => { Guid dg = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsGuid(sesid, tableid, columnid.Value) ?? Guid.Empty; string data = dg.ToString(); return (data); });
                                            }
                                            else
                                            {
                                                readers.Add((sesid, tableid) =>
                                                {
                                                    var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsString(sesid, tableid, columnid.Value);
                                                    string data = "";
                                                    if (dr != null)
                                                    {
                                                        if (dr.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12754)) || dr.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12756)))
                                                        {
                                                            string val = "";
                                                            string[] items = dr.Split(',');
                                                            for (int i = 0; i < items.Length; ++i)
                                                            {
                                                                string item = items[i];
                                                                if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12176)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12758);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12758)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12176);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12760)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12756);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12630)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12763);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12765)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12754);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12755)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12760);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12763)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12761);
                                                                else if (item == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12767)) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12765);
                                                                if (i < items.Length - 1) val += AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12127);
                                                            }
                                                            return (val);
                                                        }
                                                        data = GetTypeData(dr);
                                                    }
                                                    return (data);
                                                });
                                            }
                                            continue;
                                        }
                                    }
                                }
                                if (!(tableName.Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14554))))
                                {
                                    if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15294))
                                    {
                                        if (ExVersion == 2010)
                                        {
                                            readers.Add((sesid, tableid) => { var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); string data = ""; if (dr != null) { data = GetRTF_IN_SYNCFor2010(dr.Value); } return (data); });
                                        }
                                        else if (ExVersion == 2007)
                                        {
                                            readers.Add((sesid, tableid) => { var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); string data = ""; if (dr != null) { data = GetRTF_IN_SYNCFor2007(dr.Value); } return (data); });
                                        }
                                        else
                                        {
                                            readers.Add((sesid, tableid) => { var dr = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); string data = ""; if (dr != null) { data = GetRTFFor2013(dr.Value); } return (data); });
                                        }
                                    }
                                    else if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15308) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15322) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15336) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15350) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15364) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15130) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15102) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15088) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15378) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15102) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15026) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13340) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15392) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15424) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15438) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15452) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15466) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15476) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15490) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15500) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15514) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15528) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15540) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13392) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(13340) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(12734) && includeLastContentColumn != false)
                                    {
                                        readers.Add((sesid, tableid) => { string msgclass = ""; byte[] bin_buf = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBytes(sesid, tableid, columnid.Value); if (bin_buf != null) { msgclass = getcontent(bin_buf); } return (msgclass); });
                                    }
                                    else
                                    {

                                        readers.Add((sesid, tableid) => { int dr = 0; var nx = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); if (nx != null) dr = nx.Value; string data = dr.ToString(); return (data); });
                                    }
                                }
                                else if (ExVersion == 2010)
                                {
                                    if (tableName.ToLower().Contains(AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(14452)))
                                    {
                                        if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15322) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15424) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15336) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15438) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15452) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15378) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15466) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15476) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15102) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15490) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15500) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15294) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15130) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15074))
                                        {
                                            readers.Add((sesid, tableid) => { string msgclass = ""; byte[] bin_buf = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBytes(sesid, tableid, columnid.Value); if (bin_buf != null) { msgclass = getcontent(bin_buf); } return (msgclass); });
                                        }
                                        else
                                        {
                                            readers.Add((sesid, tableid) => { int dr = 0; var nx = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsInt32(sesid, tableid, columnid.Value); if (nx != null) dr = nx.Value; string data = dr.ToString(); return (data); });
                                        }
                                    }
                                    else if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15350) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15026))
                                    {
                                        readers.Add((sesid, tableid) => { string msgclass = ""; byte[] bin_buf = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBytes(sesid, tableid, columnid.Value); if (bin_buf != null) { msgclass = getcontent(bin_buf); } return (msgclass); });
                                    }
                                    else if (cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15322) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15378) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15514) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15528) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15540) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15438) || cl.Name == AbNvl6NGRxuR5fIoJ9.HUM54uAlwl(15452))
                                    {
                                        readers.Add((sesid, tableid) => { string msgclass = ""; byte[] bin_buf = Microsoft.Isam.Esent.Interop.Api.RetrieveColumnAsBytes(sesid, tableid, columnid.Value); if (bin_buf != null) { msgclass = getcontent(bin_buf); } return (msgclass); });
                                    }
                                }
                            }

                        }
                    }
                    if (li != null)
                    {
                        if (!(li.ColumnName == "") && li.ColumnName != null)
                        {
                            ColumnsWithIndex.Add(li);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
