/*
 * Three vertical alignment choices: Top, Middle and Bottom.
 */
namespace NiceLine
{
	public enum LineVerticalAlign
	{
		Top,
		Middle,
		Bottom
	}
}
