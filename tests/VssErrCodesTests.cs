using FreeAllDownload;
using Xunit;

namespace FreeAllDownload.Tests
{
    public class VssErrCodesTests
    {
        [Fact]
        public void ComponentErrorsMapToTheInternalCodes()
        {
            // HTTP statuses and network errors pass through; the component's own codes keep their meaning.
            Assert.Equal(404u, VssErrCodes.ComponentErrorToInternalError(404));
            Assert.Equal(12002u, VssErrCodes.ComponentErrorToInternalError(12002));
            Assert.Equal(VssErrCodes.AgeRestrictedContent, VssErrCodes.ComponentErrorToInternalError(3000));
            Assert.Equal(VssErrCodes.EnterVerificationCode, VssErrCodes.ComponentErrorToInternalError(3001));
        }
    }
}
