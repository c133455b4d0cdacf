// Stand-in of Unity's Standard Assets (Utility): the scripts name the namespace and use none of it.
namespace UnityStandardAssets.Utility
{
}
