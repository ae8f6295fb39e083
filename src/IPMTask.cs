/*
 * Holds a task's data as plain settable properties with no behaviour of its own; each property
 * reads and writes its own backing field with no checks, conversion or link to the others.
 */
namespace MiroVik
{
    public class IPMTask
    {
        private string[] _attachments;
        /// <summary>
        /// The getter returns the stored array itself, not a copy, so a caller that changes its
        /// elements changes this task's attachments; null is kept as given.
        /// </summary>
        public string[] Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }
        private string _dueDate;
        /// <summary>
        /// Both dates are kept as text and never parsed here, so any format, an empty string or
        /// null is accepted.
        /// </summary>
        public string DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }
        private string _startDate;
        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        private string _taskBody;
        /// <summary>
        /// The plain, HTML and RTF bodies are separate fields; setting one leaves the other two
        /// unchanged.
        /// </summary>
        public string Body
        {
            get { return _taskBody; }
            set { _taskBody = value; }
        }
        private string _taskHTMLBody;
        public string HTMLBody
        {
            get { return _taskHTMLBody; }
            set { _taskHTMLBody = value; }
        }
        private string _taskRTFBody;
        public string RTFBody
        {
            get { return _taskRTFBody; }
            set { _taskRTFBody = value; }
        }
        private string _taskSubject;
        public string Subject
        {
            get { return _taskSubject; }
            set { _taskSubject = value; }
        }

        private int _percentComplete;
        /// <summary>
        /// The value is stored as given with no range check, so numbers below 0 or above 100 are
        /// accepted.
        /// </summary>
        public int PercentComplete
        {
            get { return _percentComplete; }
            set { _percentComplete = value; }
        }
        private int _estimatedEffort;
        /// <summary>
        /// No unit is fixed here, and nothing checks estimated effort against actual effort.
        /// </summary>
        public int EstimatedEffort
        {
            get { return _estimatedEffort; }
            set { _estimatedEffort = value; }
        }
        private int _actualEffort;
        public int ActualEffort
        {
            get { return _actualEffort; }
            set { _actualEffort = value; }
        }
        private string _owner;
        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
    }
}
