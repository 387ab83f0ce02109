/*
 * Nests message payload types; the build-complete payload holds one city integer.
 */
namespace EventMsg
{
	public class MSG_CONTENT
	{
		public struct MSG_CONTENT_BUILDCOMPLETE
		{
			private int city;
		}
	}
}
