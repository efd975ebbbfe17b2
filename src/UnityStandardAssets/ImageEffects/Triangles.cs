/*
 * Builds and caches static meshes holding one degenerate triangle per cell of a totalWidth by
 * totalHeight grid. All three vertices of a triangle share one clip-space position for their cell.
 * The uv channel marks which corner each vertex is, and uv2 holds the cell's normalized
 * coordinates. The meshes are split so each stays under 65000 vertices. They are reused until the
 * cell count changes, at which point Cleanup destroys them and GetMeshes builds new ones.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    internal class Triangles
    {
        private static Mesh[] meshes = null;
        private static int currentTris = -1;

        public Triangles()
        {
        }

        private static bool HasMeshes()
        {
            // An array with any missing or destroyed entry counts as having no cache, which forces
            // a rebuild.
            if ( null == meshes )
                return false;
            for ( int i = 0 ; i < meshes.Length ; ++i ) {
                if ( null == meshes[i] ) {
                    return false;
                }
            }
            return true;
        }

        private static void Cleanup()
        {
            if ( meshes == null )
                return;
            for ( int i = 0 ; i < meshes.Length ; ++i ) {
                if ( null != meshes[i] ) {
                    // DestroyImmediate frees the mesh at once, and it also works in edit mode,
                    // where Destroy is not allowed.
                    Mesh.DestroyImmediate( meshes[ i ] );
                    meshes[ i ] = null;
                }
            }
            meshes = null;
        }

        private static Mesh[] GetMeshes(int totalWidth, int totalHeight)
        {
            // The cache is keyed only on the cell count, so any grid with the same width times
            // height reuses the existing meshes.
            if ( HasMeshes() && currentTris == totalWidth*totalHeight) {
                return meshes;
            }

            // Integer division gives 21666 triangles per mesh, which is 64998 vertices, just under
            // 65000.
            int maxQuadsPerVBO = (65000/3);
            int numQuads = totalWidth * totalHeight;
            int maxTris = numQuads;

            Cleanup();
            currentTris = maxTris;

            // For example, a 200 by 150 grid has 30000 cells, giving ceil(30000 / 21666) = 2
            // meshes of 21666 and 8334 triangles.
            int numMeshes = Mathf.CeilToInt (1.0f*maxTris / (1.0f*maxQuadsPerVBO));
            meshes = new Mesh[numMeshes];
            int meshIndex = 0;
            for(int i=0;i<maxTris;) {
                int trisCount = Mathf.FloorToInt(Mathf.Clamp(maxTris-i, 0, maxQuadsPerVBO));
                meshes[meshIndex] = GetMesh(trisCount, i, totalWidth, totalHeight);
                meshIndex++;
                i+=maxQuadsPerVBO;
            }

            return meshes;
        }

        private static Mesh GetMesh( int triCount, int triOffset, int totalWidth, int totalHeight  )
        {
            Mesh mesh = new Mesh();
            // DontSave keeps these generated meshes out of saved scenes and out of unused-asset
            // unloading, so Cleanup must destroy them.
            mesh.hideFlags = HideFlags.DontSave;

            Vector3[] vertices = new Vector3[triCount*3];
            Vector2[] uvs = new Vector2[triCount*3];
            Vector2[] uv1 = new Vector2[triCount*3];
            int[] indices = new int[triCount*3];

            for (int i=0;i<triCount;++i) {
                int i3 = i*3;
                int index = triOffset+i;

                // The column is index % totalWidth and the row is index / totalWidth using integer
                // division. For example, width 4 and index 6 give column 2 and row 1, so x = 0.5
                // and y = 1 / totalHeight.
                float x = Mathf.Floor( (index) % totalWidth ) / totalWidth;
                float y = Mathf.Floor( (index) / totalWidth ) / totalHeight;

                // Maps grid coordinates from 0..1 into clip space from -1..1, at depth 1.
                Vector3 zero = new Vector3(x*2.0f-1.0f, y*2.0f-1.0f, 1.0f);

                vertices[i3+0] = zero;
                vertices[i3+1] = zero;
                vertices[i3+2] = zero;

                uvs[i3+0] = new Vector2(0.0f,0.0f);
                uvs[i3+1] = new Vector2(1.0f,0.0f);
                uvs[i3+2] = new Vector2(0.0f,1.0f);

                uv1[i3+0] = new Vector2(x,y);
                uv1[i3+1] = new Vector2(x,y);
                uv1[i3+2] = new Vector2(x,y);

                indices[i3+0] = i3+0;
                indices[i3+1] = i3+1;
                indices[i3+2] = i3+2;
            }

            mesh.vertices = vertices;
            mesh.triangles = indices;
            mesh.uv = uvs;
            mesh.uv2 = uv1;
            return mesh;
        }
    }
}
