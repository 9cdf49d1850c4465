/*
 * Animates a sky mesh as a height field that eases from one random shape to the next. Awake builds
 * both maps, writes the first into the mesh and prepares a new target. Every secToGenerate
 * seconds, FillMap keeps the current map as lastMap and makes a new one, and each frame UpdateMesh
 * lerps every vertex height between the two by the elapsed fraction. Grid cell [i, j] maps to mesh
 * vertex i * gridSize + j, so the mesh needs at least gridSize squared vertices in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(MeshFilter))]

public class generateSky : MonoBehaviour
{
    private MeshFilter filter;

    private List<Vector3> vertex;

    private float[,] highMap;
    private float[,] lastMap;
    

    [Header("Tempo em segundos")]
    public float secToGenerate;
    private float timerToGenerate;

    [Header("Tamanho do plano do ceu")]
    [Tooltip("Tem de ser quadrado (valor tem de ser impar)")]
    public int gridSize = 100;

    [Header("Varia\u00e7ao de altura ceu")]
    public float minHigh = -20;

    [Header("Varia\u00e7ao de altura ceu")]
    public float maxHigh = 20;

    float[,] XInterpolation;
    float[,] YInterpolation;
    float distanceFactorLeft;
    float distanceFactorRight;
    float bilinearValueLeft;
    float bilinearValueRight;
    void Awake()
    {
        highMap = new float[gridSize, gridSize];
        lastMap = new float[gridSize, gridSize];
        filter = GetComponent<MeshFilter>();
        FillMap();
        Generate();
    }

    private void Update()
    {
        // The elapsed fraction doubles as the lerp weight in UpdateMesh, and at 1 the old target
        // becomes the start of the next transition.
        if ((timerToGenerate / secToGenerate) >= 1)
        {
            timerToGenerate = 0;
            FillMap();
        }
        else
        {
            timerToGenerate += Time.deltaTime;
        }

        UpdateMesh();
    }

    void UpdateMesh()
    {
        vertex.Clear();
        // Reading the vertices back each frame keeps their x and z, so only the height is
        // overwritten.
        vertex = filter.mesh.vertices.ToList();
        int count = 0;
        for (int i = 0; i < gridSize; i++)
        {
            for (int j = 0; j < gridSize; j++)
            {
                vertex[count] = new Vector3(vertex[count].x, Mathf.Lerp(lastMap[i, j], highMap[i, j], (timerToGenerate / secToGenerate)), vertex[count].z);
                count++;
            }
        }
        filter.mesh.SetVertices(vertex);
    }

    void FillMap()
    {
        lastMap = (float[,])highMap.Clone();

        for (int i = 0; i < gridSize; i++)
        {
            for (int j = 0; j < gridSize; j++)
            {
                // Only border cells get random heights; interior cells are derived from them
                // below.
                if (i == 0 || i == gridSize - 1 || j == 0 || j == gridSize - 1)
                {
                    highMap[i, j] = UnityEngine.Random.Range(minHigh, maxHigh);
                }
            }
        }
        
        XInterpolation = (float[,])highMap.Clone();
        YInterpolation = (float[,])highMap.Clone();
        for (int i = 1; i < gridSize - 1; i++)
        {
            for (int j = 1; j < gridSize - 1; j++)
            {
                distanceFactorRight = (float)j / gridSize;
                distanceFactorLeft = 1 - distanceFactorRight;
                // Weights follow 3t² − 2t³, so the two sides sum to 1: with gridSize 100 and j 25,
                // t is 0.25, the right edge weighs 0.15625 and the left 0.84375.
                bilinearValueLeft = -2 * Mathf.Pow(distanceFactorLeft, 3) + 3 * Mathf.Pow(distanceFactorLeft, 2);
                bilinearValueRight = -2 * Mathf.Pow(distanceFactorRight, 3) + 3 * Mathf.Pow(distanceFactorRight, 2);
                YInterpolation[i, j] = bilinearValueLeft * highMap[i, 0] + bilinearValueRight * highMap[i, gridSize - 1];
            }
        }

        for (int i = 1; i < gridSize - 1; i++)
        {
            for (int j = 1; j < gridSize - 1; j++)
            {
                distanceFactorRight = (float)j / gridSize;
                distanceFactorLeft = 1 - distanceFactorRight;
                bilinearValueLeft = -2 * Mathf.Pow(distanceFactorLeft, 3) + 3 * Mathf.Pow(distanceFactorLeft, 2);
                bilinearValueRight = -2 * Mathf.Pow(distanceFactorRight, 3) + 3 * Mathf.Pow(distanceFactorRight, 2);
                // This is the same blend along the first index, between rows 0 and gridSize - 1,
                // and the swapped [j, i] index fills it column by column.
                XInterpolation[j, i] = bilinearValueLeft * highMap[0, i] + bilinearValueRight * highMap[gridSize - 1, i];
            }
        }

        for (int i = 1; i < gridSize - 1; i++)
        {
            for (int j = 1; j < gridSize - 1; j++)
            {
                // Each interior height is the mean of the left-right and top-bottom blends.
                highMap[i, j] = (XInterpolation[i,j] + YInterpolation[i, j])/2;
            }
        }
    }

    void Generate()
    {
        vertex = filter.mesh.vertices.ToList();
        int count = 0;
        for (int i = 0; i < gridSize; i++)
        {
            for (int j = 0; j < gridSize; j++)
            {
                vertex[count] = new Vector3(vertex[count].x, highMap[i, j], vertex[count].z);
                count++;
            }
        }
        filter.mesh.SetVertices(vertex);
        // Refilling here leaves the map just drawn as lastMap and a fresh target in highMap.
        FillMap();
    }

}
