using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays road chunks end to end from this transform on, each a copy of a chunk prefab picked at
/// random, so the road always reaches distanceAhead past the Player. A new chunk's Road sprites
/// take ThemesShopManager.ROADSCOLOR.
/// </summary>
public class ChunkManager : MonoBehaviour {

    [Header("Chunks")]
    public GameObject[] ChunkPrefabs;
    public float chunkLength;
    public float distanceAhead;

    Transform Player;
    float nextChunkX;
    List<GameObject> laidChunks = new List<GameObject>();

    void Start () {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        ResetRoad();
    }

    void Update () {
        LayAhead();
    }

    /// <summary>
    /// Destroys every laid chunk, with the gems taken on it, and lays the road again from the start.
    /// </summary>
    public void ResetRoad(){
        foreach ( GameObject chunk in laidChunks ){
            Destroy(chunk);
        }
        laidChunks.Clear();
        nextChunkX = transform.position.x;
        LayAhead();
    }

    void LayAhead(){
        while ( nextChunkX < Player.position.x + distanceAhead ){
            GameObject chunk = Instantiate(ChunkPrefabs[Random.Range(0, ChunkPrefabs.Length)]);
            chunk.transform.position = new Vector3(nextChunkX, transform.position.y, 0);

            for ( int i = 0; i < chunk.transform.childCount; i++ ){
                Transform part = chunk.transform.GetChild(i);
                if ( part.tag == "Road" ){
                    part.GetComponent<SpriteRenderer>().color = ThemesShopManager.ROADSCOLOR;
                }
            }

            laidChunks.Add(chunk);
            nextChunkX += chunkLength;
        }
    }
}
