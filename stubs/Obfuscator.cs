// Stand-in for the obfuscator's runtime that DefaultActivationDialog calls. It is compiled into
// the library as an obfuscator's code would be. It decodes nothing: every id gives the placeholder
// that marks hidden text, and the start-up hook has nothing to do.
namespace CmD6QmcsgiPn76lhP6
{
    internal static class LSH1IvEDia2sKbWgPr
    {
        internal static string ySdEOnZ47(int id)
        {
            return "■resource■";
        }
    }
}

namespace sfUewudEDLAUf4FcJb
{
    internal static class PLK895t5HgchDsN3oJ
    {
        internal static void x()
        {
        }
    }
}
