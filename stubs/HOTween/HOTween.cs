// Stand-in for HOTween (Holoville.HOTween): the game only imports the namespace and makes no tween calls.
namespace Holoville.HOTween
{
	public static class HOTween
	{
	}
}
