// The namespace that ActionQueue imports; none of its types is used.
namespace ItemConstants
{
}
