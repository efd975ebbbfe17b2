/*
 * Shared Mesh Baker enums: log verbosity from none to trace, validation depth, and the choice of
 * texture-packing algorithm.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Core
{ 
	public enum MB2_LogLevel{none,error,warn,info,debug,trace};
	public enum MB2_ValidationLevel {none,quick,robust};

    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures,
        MeshBakerTexturePacker,
        MeshBakerTexturePacker_Fast,
		MeshBakerTexturePacker_Horizontal,
		MeshBakerTexturePacker_Vertical
	};
}
