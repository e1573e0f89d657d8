namespace BusinessEntity
{
    /// <summary>
    /// The licence server's answer to a new user's phone OTP check. Callers only test that an
    /// answer came back; the body carries nothing they read.
    /// </summary>
    public class VerifyOtpResult
    {
    }
}
