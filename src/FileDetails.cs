/*
 * Pairs an attachment's display name with its file path.
 */
namespace Jalsazo
{
	public class FileDetails
	{
		public string FileName;		
		public string FilePath;
		public FileDetails ()
		{
		}
	}
}
