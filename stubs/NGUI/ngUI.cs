// Stand-in for NGUI: the ngUI namespace that eight pririTo console files import (using ngUI;) without using a type from it. An empty namespace declaration is enough for that using directive to compile (checked), so no placeholder type.
namespace ngUI { }
