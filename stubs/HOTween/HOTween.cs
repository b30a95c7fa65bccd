// Stand-in for HOTween: the files only import Holoville.HOTween and Holoville.HOTween.Core and call none of its members.
namespace Holoville.HOTween.Core { }
