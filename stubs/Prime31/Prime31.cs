// Stand-in for the Prime31 plug-ins: the game only names the namespace. Game.csproj compiles this file.
namespace Prime31 { }
