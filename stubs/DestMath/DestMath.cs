// Stand-in for the Dest.Math library: the scripts only import its namespace.
namespace Dest.Math { }
