/*
 * Each frame, shows the one mask model that matches Player.maskMode and hides the rest, so it
 * follows mask changes made anywhere.
 */
using UnityEngine;

public class MaskSwitch : MonoBehaviour
{

    [SerializeField] private GameObject airMask;
    [SerializeField] private GameObject fireMask;
    [SerializeField] private GameObject waterMask;
    [SerializeField] private GameObject iceMask;
    // Start is called before the first frame update
    void Start()
    {
        masksOff();
    }

    // Update is called once per frame
    void Update()
    {
        switch (Player.maskMode)
        {
            // Modes follow Player's numbering: 0 fire, 1 ice, 2 water, 3 air. The value -1 and any
            // other value show no mask.
            case -1: masksOff(); break;
            case 0: { masksOff(); fireMask.SetActive(true); } break;
            case 1: { masksOff(); iceMask.SetActive(true); } break;
            case 2: { masksOff(); waterMask.SetActive(true); } break;
            case 3: { masksOff(); airMask.SetActive(true); } break;
            default: masksOff(); break;
        }     
    }

    private void masksOff()
    {
        airMask.SetActive(false);
        fireMask.SetActive(false);
        waterMask.SetActive(false);
        iceMask.SetActive(false);
    }
}
