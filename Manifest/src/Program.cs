/*
 * Entry point: all the work happens in constructing a Manifest.
 */
namespace Manifest
{
  public class Program
  {
		public static void Main ()
		{
			new Manifest ();
		}
  }
}
