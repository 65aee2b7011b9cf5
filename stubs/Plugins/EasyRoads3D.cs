/*
 * Stand-in for the EasyRoads3D road tool: the game's scripts only name its namespace.
 */
namespace EasyRoads3D
{
    internal static class RoadTool { }
}
