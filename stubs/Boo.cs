// Stand-in for the script-language runtime's Boo.Lang and Boo.Lang.Runtime namespaces, which the
// usings of StageHandler.cs and ElementsGenerator.cs name. Nothing in them is called, so they are
// empty.
namespace Boo.Lang
{
}

namespace Boo.Lang.Runtime
{
}
