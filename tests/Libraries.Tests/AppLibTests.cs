/*
 * Checks that UrlHelper.GetFileName pulls a decoded file name from a URL path or filename query
 * value and gives null for non-URLs, and that ExecTasks calls back with null.
 */
using Xunit;

namespace Libraries.Tests
{
    public class AppLibTests
    {
        [Theory]
        [InlineData("http://h.example/files/a%20b.zip", "a b.zip")]
        [InlineData("http://h.example/get?filename=a%26b.zip", "a&b.zip")]
        [InlineData("http://h.example/get?filename=a%2520b.zip&k=1", "a%20b.zip")]
        [InlineData("http://h.example/get?filename=%22x%20y.pdf%22;size=3", "x y.pdf")]
        public void LandaVex_GetFileName(string url, string expected)
        {
            Assert.Equal(expected, LandaVex.App.Helper.UrlHelper.GetFileName(url));
        }

        [Fact]
        public void LandaVex_GetFileName_GivesNullForABadUrl()
        {
            Assert.Null(LandaVex.App.Helper.UrlHelper.GetFileName("not a url"));
        }

        [Fact]
        public void ZipTools_ExecTasks_CallsBackWithNull()
        {
            string result = "unset";
            new ZipTools.Utils().ExecTasks("task", r => result = r);
            Assert.Null(result);
        }
    }
}
