/*
 * Shared result shape: a success flag plus any error messages.
 */
using System.Collections.Generic;

namespace Ixvatro.Utility.Online
{
    public class Response
    {
        public bool Success { get; set; }

        public IEnumerable<string> Errors { get; set; }
    }   
}
