// Stand-in for SimpleJSON (JSON library): the game only imports its namespace.
namespace SimpleJSON
{
	// A namespace exists once it holds a type.
	internal static class Placeholder
	{
	}
}
