/*
 * Defines the numeric error codes used internally and translates a component's error code into one
 * of them. Codes fall into bands: 100 to 999 for HTTP, 1000 and up for video information errors,
 * 3000 for access checks, 4000 for protocol problems and 12000 and up for WinInet.
 * ComponentErrorToInternalError passes the HTTP and WinInet bands through unchanged, maps known
 * codes to themselves, translates one foreign code and folds everything else to UnknownError.
 */
using System.Runtime.CompilerServices;

namespace FreeAllDownload
{
    /// <summary>
    /// Abstract with a protected constructor, so it cannot be created directly and serves only as a
    /// holder of constants and one static method.
    /// </summary>
    public abstract class VssErrCodes
    {
        #region EXTENSION SPECIFIC ERROR/SUCCESS CODES

        public const uint Success = 0x00000000;

        public const uint UnknownError = 0x00000001;

        public const uint ERROR_HTTP_BAD_REQUEST = 400;
        public const uint ERROR_HTTP_NOT_FOUND = 404;

        public const uint GetVideoInfoFailed = 1000;
        public const uint MustBeLoggedInToGetVideo = 1001;
        public const uint VideoIsUnavailable = 1002;
        public const uint VideoIsPaid = 1003;
        public const uint UnsupportedUrl = 1005;
        public const uint NotAvailableInYourCountry = 1006;
        public const uint VideoRemovedByUser = 1007;
        public const uint VideoIsPrivate = 1008;
        public const uint VideoNoLongerAvailable = 1009;

        public const uint AgeRestrictedContent = 3000;
        public const uint EnterVerificationCode = 3001;

        public const uint ProtocolNotSupported = 4000;
        public const uint RtmpNotSupported = 4001;
        public const uint AdobePluginMissed = 4002;
        public const uint SignatureNotFound = 4003;

        /// <summary>
        /// Declared as int, unlike the others; its value 825 lies in the HTTP band, so
        /// ComponentErrorToInternalError would return it unchanged.
        /// </summary>
        public const int ProbablyMustBeLoggedInToGetRtmpVideo = 825;

        /// <summary>
        /// These bases are static fields rather than constants, so the ranges tested in
        /// ComponentErrorToInternalError follow whatever values they hold when it is called.
        /// </summary>
        public static uint HttpErrorCodeBase = 100;
        public static uint DvsErrorCodeBase = GetVideoInfoFailed;
        public static uint WinInetErrorCodeBase = 12000;
        public const uint ERROR_INTERNET_TIMEOUT = 12002;
        public const uint ERROR_INTERNET_LOGIN_FAILURE = 12015;
        public const uint ERROR_INTERNET_CONNECTION_ABORTED = 12030;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint ComponentErrorToInternalError(uint errorCode)
        {
            // With the default bases, any code from 100 to 999 is returned as is, so 404 returns
            // 404; 99 and 1000 fall through to the later checks.
            if (HttpErrorCodeBase <= errorCode && errorCode < DvsErrorCodeBase)
                return errorCode;

            // Any code of 12000 or above passes through as a WinInet code, so 12002 returns 12002,
            // except 100025, which the switch maps.
            if (WinInetErrorCodeBase <= errorCode && errorCode != 100025)
                return errorCode;

            // Each listed code maps to itself. Codes that are not listed, such as 1005
            // (UnsupportedUrl), 4002 (AdobePluginMissed) or 2000, reach the final return.
            switch(errorCode)
            {
                case Success:

                    return VssErrCodes.Success;

                case UnknownError:

                    return VssErrCodes.UnknownError;

                case GetVideoInfoFailed:

                    return VssErrCodes.GetVideoInfoFailed;

                case NotAvailableInYourCountry:

                    return VssErrCodes.NotAvailableInYourCountry;

                case MustBeLoggedInToGetVideo:

                    return VssErrCodes.MustBeLoggedInToGetVideo;

                case VideoIsUnavailable:

                    return VssErrCodes.VideoIsUnavailable;

                case VideoIsPaid:

                    return VssErrCodes.VideoIsPaid;

                case VideoRemovedByUser:

                    return VssErrCodes.VideoRemovedByUser;

                case VideoIsPrivate:

                    return VssErrCodes.VideoIsPrivate;

                case VideoNoLongerAvailable:

                    return VssErrCodes.VideoNoLongerAvailable;

                case AgeRestrictedContent:

                    return VssErrCodes.AgeRestrictedContent;

                case EnterVerificationCode:

                    return VssErrCodes.EnterVerificationCode;

                case ProtocolNotSupported:

                    return VssErrCodes.ProtocolNotSupported;

                case RtmpNotSupported:

                    return VssErrCodes.RtmpNotSupported;

                // This foreign code is the only one translated to a different value: 100025
                // becomes SignatureNotFound, 4003.
                case 100025:

                    return VssErrCodes.SignatureNotFound;
            }

            // Every code not matched above returns 1, including codes from 4004 to 11999.
            return VssErrCodes.UnknownError;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected VssErrCodes()
        {
        }
    }
}
