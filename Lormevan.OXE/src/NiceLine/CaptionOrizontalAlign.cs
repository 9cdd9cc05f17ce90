/*
 * Three horizontal alignment choices: Left, Center and Right.
 */
namespace NiceLine
{
	public enum CaptionOrizontalAlign
	{
		Left,
		Center,
		Right
	}
}
