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
            Assert.Equal(VssErrCodes.SignatureNotFound, VssErrCodes.ComponentErrorToInternalError(100025));
        }

        [Fact]
        public void RangeEdgesPassThroughAndUnlistedCodesBecomeUnknown()
        {
            // The HTTP range is 100 to 999 and the WinInet range starts at 12000; just outside them
            // the switch decides, and an unlisted code is UnknownError.
            Assert.Equal(100u, VssErrCodes.ComponentErrorToInternalError(100));
            Assert.Equal(999u, VssErrCodes.ComponentErrorToInternalError(999));
            Assert.Equal(12000u, VssErrCodes.ComponentErrorToInternalError(12000));
            Assert.Equal(VssErrCodes.UnknownError, VssErrCodes.ComponentErrorToInternalError(99));
            Assert.Equal(VssErrCodes.UnknownError, VssErrCodes.ComponentErrorToInternalError(11999));
            Assert.Equal(VssErrCodes.UnknownError, VssErrCodes.ComponentErrorToInternalError(1004));
            Assert.Equal(VssErrCodes.UnknownError, VssErrCodes.ComponentErrorToInternalError(4002));
            // The listed codes below and above the HTTP range keep their meaning.
            Assert.Equal(VssErrCodes.Success, VssErrCodes.ComponentErrorToInternalError(0));
            Assert.Equal(VssErrCodes.GetVideoInfoFailed, VssErrCodes.ComponentErrorToInternalError(1000));
            Assert.Equal(VssErrCodes.NotAvailableInYourCountry, VssErrCodes.ComponentErrorToInternalError(1006));
            Assert.Equal(VssErrCodes.RtmpNotSupported, VssErrCodes.ComponentErrorToInternalError(4001));
        }
    }
}
