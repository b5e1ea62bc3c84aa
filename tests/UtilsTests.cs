/*
 * Pins the list text format and the time strings with worked values.
 */
using System.Collections.Generic;
using Xunit;

public class UtilsTests
{
	[Fact]
	public void TextUtilsWritesAndReadsTheListFormat()
	{
		Assert.Equal("a,b,c", TextUtils.GetStringFormatFromList(new List<string> { "a", "b", "c" }));
		Assert.Equal("-", TextUtils.GetStringFormatFromList(new List<string>()));
		// "-" stands for an empty list, and %2C splits items just as a comma does.
		Assert.Equal(new List<string> { "a", "b", "c" }, TextUtils.GetListFromStringFormat("a%2Cb,c"));
		Assert.Empty(TextUtils.GetListFromStringFormat("-"));
	}

	[Fact]
	public void TimeUtilsFormatsTheCommentsExamples()
	{
		Assert.Equal("1:1:500", TimeUtils.ConvertTimeToString(61500));
		Assert.Equal("2min(s)5sec(s)", TimeUtils.ConvertTimeToMinsSec(125));
		// At 60 seconds the seconds number is left out, but "sec(s)" stays.
		Assert.Equal("1min(s)sec(s)", TimeUtils.ConvertTimeToMinsSec(60));
		Assert.Equal(2, TimeUtils.ConvertTimeToMins(125));
		Assert.Equal(5, TimeUtils.ConvertTimeToSec(125));
	}
}
