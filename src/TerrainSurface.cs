/*
 * Finds which terrain texture layer dominates at a world position. GetMainTexture calls
 * GetTextureMix, which turns the x/z offset from the terrain origin into an alphamap cell (offset
 * divided by terrain size, times alphamap resolution), reads that one cell and returns its
 * per-layer weights; GetMainTexture then picks the heaviest layer.
 */
using UnityEngine;

public class TerrainSurface : MonoBehaviour
{
    public static float[] GetTextureMix(Vector3 worldPos)
    {
        Terrain terrain = Terrain.activeTerrain;
        if (terrain == null)
        {
            return null;
        }
        TerrainData terrainData = terrain.terrainData;
        Vector3 terrainPosition = terrain.transform.position;
        if (terrainData == null)
        {
            return null;
        }

        // 转换坐标为地图坐标
        int mapX = (int)(((worldPos.x - terrainPosition.x) / terrainData.size.x) * terrainData.alphamapWidth);
        int mapZ = (int)(((worldPos.z - terrainPosition.z) / terrainData.size.z) * terrainData.alphamapHeight);

        // 获取地图权重
        float[,,] splatmapData = terrainData.GetAlphamaps(mapX, mapZ, 1, 1);
        // 按顺序存储权重
        float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];
        for (int n = 0; n < cellMix.Length; ++n)
        {
            cellMix[n] = splatmapData[0, 0, n];
        }
        return cellMix;
    }


    public static int GetMainTexture(Vector3 worldPos)
    {
        float[] mix = GetTextureMix(worldPos);
        if (mix == null)
        {
            return 0;
        }
        float maxMix = 0;
        int maxIndex = 0;
        for (int i = 0; i < mix.Length; ++i)
        {
            // The strict comparison keeps the earliest layer on ties, and all-zero weights give
            // index 0.
            if (mix[i] > maxMix)
            {
                maxIndex = i;
                maxMix = mix[i];
            }
        }
        return maxIndex;
    }
}
