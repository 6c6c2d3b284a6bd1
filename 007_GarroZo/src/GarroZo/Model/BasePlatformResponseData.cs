/*
 * Holds the member-login payload. Each property starts non-null, so a fresh instance can be walked
 * down to userInfo without null checks.
 */
namespace GarroZo.Model
{
    /// <summary>
    /// Payload of the member login reply (PayLoginRet).
    /// </summary>
    public class BasePlatformResponseData
    {
        public string resultCode { get; set; } = string.Empty;
        public string resultMsg { get; set; } = string.Empty;
        public LoginMapResponse baseMapResponse { get; set; } = new LoginMapResponse();
    }

    public class LoginMapResponse
    {
        public UserInfo userInfo { get; set; } = new UserInfo();
        public string fOrderNumber { get; set; } = string.Empty;
    }
}
