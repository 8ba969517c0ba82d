/*
 * Extends the shared response shape with a Biml text payload.
 */
namespace Ixvatro.Utility.Online
{
    public class BimlResponse : Response
    {
        public string Biml { get; set; }
    }
}
