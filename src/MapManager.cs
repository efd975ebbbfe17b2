/*
 * Builds a track of chunks laid end to end along the forward axis. Twice as many plain chunks are
 * spawned as there are country chunks, both sets are shuffled, and chunks are placed in a
 * repeating plain, plain, country order. Reset and the start of the home transition rebuild the
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : Singleton<MapManager> {
    [SerializeField] float length;
    [SerializeField] GameObject[] plainChunks;
    [SerializeField] Chunk[] countriesChunks;

    List<Chunk> chunks;
    CustomList<Chunk> plains;
    CustomList<Chunk> countries;
    Transform referencePoint;
    [Space(10)]
    [Header("Debug Values")]
    public List<Chunk> Plains;
    public List<Chunk> Countries;

    void Awake() {
        Initialize();
    }

    void Initialize() {
        plains = new CustomList<Chunk>();
        countries = new CustomList<Chunk>(countriesChunks);

        // For example, 3 countries give 6 plains: the first 3 come from plainChunks[1] and the
        // rest from plainChunks[0], so plainChunks needs at least two entries.
        for (int count = countries.Count * 2, i = 0; i < count; i++) {
            GameObject g = Instantiate(plainChunks[i < count / 2 ? 1 : 0]);
            g.name = g.name + "#" + (i + 1);
            plains.Add(g.GetComponent<Chunk>());
        }

        Plains = plains.GetList();
        Countries = countries.GetList();

        RepositionThemAll();
    }

    void RepositionThemAll() {
        plains.Randomize();
        countries.Randomize();
        referencePoint = transform;
        int total = plains.Count + countries.Count;
        int counter = 1;
        for (int index = 0; index < total; index++) {
            // counter cycles through 1, 2 and 3, and a country is taken only on 3.
            Chunk c = counter > 2 ? countries.GetNext() : plains.GetNext();
            RepositionChunk(c);
            counter++;
            if(counter > 3) counter = 1;
        }
    }

    public void RepositionChunk(Chunk chunk) {
        chunk.ToggleBackBoundry(false);
        // Each chunk sits length ahead of the previous one and 0.125 lower, so the drop builds up;
        // with length 50, the second chunk lands at z 100 and y -0.25 relative to this object.
        chunk.transform.position = referencePoint.position + Vector3.forward * length + Vector3.down * 0.125f;
        referencePoint = chunk.transform;
    }

    void RepositionOnHome(float ratio) {
        // Runs on every home frame whose ratio is under 0.2, so the layout can be reshuffled
        // several times early in the transition.
        if(ratio < 0.2f) RepositionThemAll();
    }

    void OnEnable() {
        GameManager.Instance.ResetButtonPressed += RepositionThemAll;
        GameManager.Instance.HomeButtonPressed += RepositionOnHome;
    }

    void OnDisable() {
		if(GameManager.Instance) {			
			GameManager.Instance.ResetButtonPressed -= RepositionThemAll;
			GameManager.Instance.HomeButtonPressed -= RepositionOnHome;
		}
    }
}
