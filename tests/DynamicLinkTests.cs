/*
 * Checks that PathConverter builds file URLs and that a failed reflective call yields a library
 * Exception naming the member.
 */
using System;
using Lanrinix.Utils;
using Xunit;

namespace Lanrinix.Tests
{
    public class DynamicLinkTests
    {
        [Fact]
        public void PathConverterMakesFileUrl()
        {
            Assert.Equal("file:///C:/data/book.xls", DynamicLink.PathConverter(@"C:\data\book.xls"));
            // The prefix is added as given, so a path that already starts with a slash ends up
            // with four.
            Assert.Equal("file:////tmp/a.odt", DynamicLink.PathConverter("/tmp/a.odt"));
        }

        [Fact]
        public void MissingMemberGivesErrorNamingIt()
        {
            var ex = Assert.Throws<Exception>(() => DynamicLink.InvokeMethod(new object(), "NoSuchMember"));
            Assert.StartsWith(DynamicLink.ErrorInvoke + "NoSuchMember. ", ex.Message);
            Assert.NotNull(ex.InnerException);
        }
    }
}
