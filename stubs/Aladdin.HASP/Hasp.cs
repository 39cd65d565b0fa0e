// Stand-in for Aladdin.HASP (the licence key API). There is no key: every login refuses with
// HaspNotFound, so the program runs in its viewer mode.
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
        NotLoggedIn = 32,
        UnknownError = 500
    }

    public enum HaspFileId
    {
    }

    public class HaspFeature
    {
        public int FeatureId { get; private set; }

        public static HaspFeature FromFeature(int feature)
        {
            return new HaspFeature { FeatureId = feature };
        }
    }

    public class Hasp
    {
        public Hasp(HaspFeature feature)
        {
        }

        /// <summary>No key is present: always HaspNotFound.</summary>
        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.NotLoggedIn;
        }

        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile();
        }
    }

    /// <summary>A file on a key that is not there: never logged in, nothing to read.</summary>
    public class HaspFile
    {
        public bool IsLoggedIn()
        {
            return false;
        }

        public HaspStatus FileSize(ref int size)
        {
            return HaspStatus.NotLoggedIn;
        }

        public HaspStatus Read(byte[] data, int offset, int count)
        {
            return HaspStatus.NotLoggedIn;
        }
    }
}
