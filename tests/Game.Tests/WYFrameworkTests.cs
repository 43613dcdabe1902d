using Xunit;

// Job 30: the WY framework's data helpers as their callers use them.
public class WYFrameworkTests
{
    [Fact]
    public void StringFilter_KeepsLettersDigitsDashAndWideCharacters_DropsSymbols()
    {
        Assert.Equal("ab-12关卡", WYDataFilter.stringFilter("a'b-1;2 关，卡%"));
        Assert.Equal("2024", WYDataFilter.stringFilterForNumber("v20-2x4"));
    }
}
