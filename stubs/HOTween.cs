// Stand-in for HOTween: ManagerSt9 only names its namespace, so an empty placeholder type holds it.
namespace Holoville.HOTween
{
	public class HOTween { }
}
