// Stand-in for the EasyMobile package: Achievement.cs imports the namespace and uses nothing from it.
namespace EasyMobile
{
    internal static class EasyMobilePlaceholder
    {
    }
}
