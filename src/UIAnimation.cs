// The namespace that UITutorialHighlight imports; none of its types is used.
namespace UIAnimation
{
}
