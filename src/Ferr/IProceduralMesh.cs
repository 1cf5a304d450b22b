/*
 * An object that builds a mesh and exposes it together with its MeshFilter.
 */
using UnityEngine;

namespace Ferr
{
	public interface IProceduralMesh
	{
		Mesh MeshData { get; }
		MeshFilter MeshFilter { get; }
		
		void Build(bool aFullBuild);
	}
}
