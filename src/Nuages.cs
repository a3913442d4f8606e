using UnityEngine;

public class Nuages : MonoBehaviour
{

    private Transform cameraTransform;

    private Vector3 translateSpeed;

    private GameObject parent;

    public Sprite[] skin_sprite;

    private int skinNumber;

    private void Awake()
    {
        // Requires an object named exactly NuagesPooler in the scene, or this throws.
        parent = GameObject.Find("NuagesPooler");
        transform.parent = parent.transform;

        // Always leftward, between 0.0009 and 0.005 units per frame, so drift speed depends on
        // frame rate.
        translateSpeed = new Vector3(Random.Range(-0.0009f, -0.005f), 0, 0);

        // The int overload of Random.Range excludes the maximum, so any sprite index is valid; an
        // empty array throws.
        skinNumber = Random.Range(0, skin_sprite.Length);

        GetComponent<SpriteRenderer>().sprite = skin_sprite[skinNumber];
    }

    // Start is called before the first frame update
    void Start()
    {
        cameraTransform = Camera.main.transform; // peut-être utilisé pour spawn en fonction de la camera.

        GetComponent<SpriteRenderer>().sortingLayerName = "Background";
        GetComponent<SpriteRenderer>().sortingOrder = -1;
    }

    // Update is called once per frame
    void Update()
    {
        // Pause.isPaused freezes the drift without changing time scale.
        if (!Pause.isPaused)
        {
            transform.Translate(translateSpeed);
        }
    }
}
