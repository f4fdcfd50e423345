// Stand-ins for the two types of the Gaia terrain asset that src/Gaia names.
namespace Gaia
{
	public class ResourceProtoDNA {}
}

namespace Gaia.FullSerializer
{
	public class fsData {}
}
