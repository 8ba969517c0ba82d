/*
 * Holds one commit's id, author, date and message along with the item changes it contains, and
 * builds a multi-line tooltip from these.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixvatro.BimlStudio.Extensions.SourceControl
{
    public class SourceControlCommit
    {
        public SourceControlCommit()
        {
        }

        /// <summary>
        /// Email and Changes are not set here and stay null until assigned.
        /// </summary>
        public SourceControlCommit(string author, string message, string id, DateTime date)
        {
            Author = author;
            Message = message;
            Id = id;
            Date = date;
        }

        public string Author { get; set; }
        public string Email { get; set; }

        public DateTime Date { get; set; }

        public string Message { get; set; }
        public string Id { get; set; }

        /// <summary>
        /// Rebuilt on every read; a null Author, Email or Message shows as nothing after its label,
        /// and Date uses the current culture's default format.
        /// </summary>
        public string ToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Commit: " + Id);
                sb.AppendLine("Author: " + Author + " <" + Email + ">");
                sb.AppendLine("Date: " + Date);
                sb.AppendLine();
                sb.AppendLine("Message: " + Message);

                return sb.ToString();
            }
        }

        public ICollection<SourceControlItemChange> Changes { get; set; }
    }
}
