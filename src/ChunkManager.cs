using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays road pieces end to end ahead of the player and drops those far behind. The road is tinted
/// with the theme colour that the "Theme" event picks, pieces laid later too.
/// </summary>
public class ChunkManager : MonoBehaviour
{

    public GameObject[] ChunkPrefabs;			//Road pieces: the road tagged "Road", with gems and enemies on it
    public float ChunkLength;
    public int ChunksAhead;
    public Transform Player;

    private List<GameObject> chunks = new List<GameObject>();
    private float nextChunkX;
    private Color roadColor = Color.white;

    void Awake()
    {
        EventManager.Instance.AddEventListener("Theme", SetTheme);
    }

    void Start()
    {
        ResetRoad();
    }

    void Update()
    {
        while (nextChunkX < Player.position.x + ChunkLength * ChunksAhead)
        {
            LayChunk();
        }

        while (chunks[0].transform.position.x + 2 * ChunkLength < Player.position.x)
        {
            Destroy(chunks[0]);
            chunks.RemoveAt(0);
        }
    }

    //Puts back the first pieces of the road
    public void ResetRoad()
    {
        foreach (GameObject chunk in chunks)
        {
            Destroy(chunk);
        }
        chunks.Clear();
        nextChunkX = 0.0f;

        for (int i = 0; i < ChunksAhead; i++)
        {
            LayChunk();
        }
    }

    private void LayChunk()
    {
        GameObject chunk = Instantiate(ChunkPrefabs[Random.Range(0, ChunkPrefabs.Length)], transform);
        chunk.transform.localPosition = new Vector3(nextChunkX, 0.0f, 0.0f);
        chunk.GetComponent<SpriteRenderer>().color = roadColor;
        chunks.Add(chunk);
        nextChunkX += ChunkLength;
    }

    private void SetTheme(object _index)
    {
        roadColor = ShopManager.Instance.ThemesColor[(int)_index];

        foreach (GameObject chunk in chunks)
        {
            chunk.GetComponent<SpriteRenderer>().color = roadColor;
        }
    }
}
