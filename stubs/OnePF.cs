// Stand-in for the OnePF OpenIAB plugin: the types that its interface names. Nothing implements
// IOpenIAB and nothing calls it.
namespace OnePF
{
    public class Options { }
    public class Purchase { }
}
