// Stand-in for an asset's namespace that Jobs and JointController1 import and never use.
namespace VacuumShaders.TerrainToMesh { }
