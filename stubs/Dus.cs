// Stand-in for the maker's trace library (Ixvera.Proglibs.Dus): Trace1 writes the line on standard error.
namespace Ixvera.Proglibs.Dus
{
    public static class Dus
    {
        public static void Trace1(string message) => System.Console.Error.WriteLine(message);
    }
}
