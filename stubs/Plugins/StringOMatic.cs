// Stand-in for the StringOMatic plug-in: its generated constants class of environment resource names (none generated).
namespace StringOMatic.Resources
{
    public static class Environments
    {
    }
}
