/*
 * Declares four plain data classes with no logic, each holding only public string auto-properties
 * that are read-write and stay null until set; none of the classes refers to another.
 */
namespace MiroVik
{
    public class Attachment2013Index
    {
        public string AttachmentKey { get; set; }

    }

    public class HashGeyTable
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class ExMyObjectTable
    {
        public string TemplateTable { get; set; }
        public string ObjidTable { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }


    public class ExMailBoxTableColumnList
    {
        public string ColumnName { get; set; }
    }
}
