/*
 * A response that carries a version string alongside the success flag and errors.
 */
namespace Ixvatro.Utility.Online
{
	public class VersionResponse : Response
	{
		public string Version {get; set; }
	}
}
