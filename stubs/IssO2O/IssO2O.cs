// Stand-in for the native Windows library IssO2O (of_cyorderstr builds the dish check text).
// A Windows DLL cannot be loaded under Mono on Linux, so the call fails with -1 and the services
// use their own fallback text.
using System.Text;

namespace JalviNo.Dinner.WCT3.ClientMiddleWare
{
    public static class IssO2O
    {
        public static int of_cyorderstr(int type, string itemNo, string stamp, string dbName, StringBuilder buf, int size)
        {
            return -1;
        }
    }
}
