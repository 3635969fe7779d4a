// Stand-in for UnityScript.Lang: the scripts only name the namespace in their using lines.
namespace UnityScript.Lang
{
	internal class Placeholder
	{
	}
}
