/*
 * Walks the tech character between museum positions and plays a painting video at each position
 * above 0. EnableCurrentPainting hides every painting, stops the player, picks a walk duration
 * from the distance, tweens the tech there and schedules OnMoveComplete. OnMoveComplete stops the
 * walk animation and, for positions above 0, shows that painting and plays its clip from
 * persistentDataPath. Until techArrive is set, Update keeps the tech facing the current target.
 */
using UnityEngine;
using UMP;
using DG.Tweening;

public class TechMuseumManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by position; OnMoveComplete reads it only for positions above 0.
    /// </summary>
    string[] videoPathPaintings = new string[] { "BLANK", "Lesson23/P0.MP4", "Lesson23/P1.MP4", "Lesson23/P2.MP4"};
    public GameObject[] musuemPaintings;
    public UniversalMediaPlayer paintingPlayer;

    public static TechMuseumManager MyVars;

    public bool  videoIsPlaying, videoFrameIsEnabled;
    public int currentPosTech;

    public GameObject[] techPositions;

    public GameObject tech;
    public bool techArrive;

    public float speedValue;

    public float distance;

    public Tween MyTechMoveTween;

    // Start is called before the first frame update
    void Start()
    {

      

    }

	void Awake()
	{
        MyVars = this;
	}

	// Update is called once per frame
	void Update()
    {
        if (!techArrive)
        {
            tech.transform.LookAt(techPositions[currentPosTech].transform, tech.transform.up);

        }
    }

    public void videoAtWallEnded()
    {
        videoIsPlaying = false;
        videoFrameIsEnabled = false;
        for (int e = 0; e < musuemPaintings.Length; e++)
        {

        }
    }

    public void EnableCurrentPainting(int k)
    {
        for (int e = 0; e < musuemPaintings.Length; e++)
        {
            musuemPaintings[e].SetActive(false);
        }

        if (currentPosTech > 0)
        {
            videoIsPlaying = false;
            videoFrameIsEnabled = false;
            paintingPlayer.Stop();
        }
        else
        {
            paintingPlayer.Stop();

        }

        // Measured from the previous position to k before currentPosTech changes. Example: 0.3
        // gives 1.5 s, 1.0 gives 3.5 s, and both 0.6 and 1.5 fall through to 2.5 s.
        distance = Vector3.Distance(techPositions[currentPosTech].transform.localPosition, techPositions[k].transform.localPosition);
        if(distance < 0.5f)
        {
            speedValue = 1.5f;
            print("short distance" + speedValue);

        }else if(distance < 1.2f && distance > 0.8f)
        {
            speedValue = 3.5f;
            print("long distance" + speedValue);

        }else
        {
            speedValue = 2.5f;
            print("normal distance" + speedValue);
        }

        // A walk still under way is dropped: its move and its arrival.
        CancelInvoke();
        tech.transform.DOKill();
        currentPosTech = k;
        MyTechMoveTween =  tech.transform.DOLocalMove(techPositions[currentPosTech].transform.localPosition, speedValue).SetEase(Ease.Linear);
        tech.GetComponent<Animator>().SetTrigger("walk");
        // Arrival fires 0.8 s before the tween ends, so a 1.5 s walk triggers it at 0.7 s.
        Invoke("OnMoveComplete", speedValue - 0.8f);
        print("Distance:" + distance);
    }


    public void OnMoveComplete()
    {
       tech.GetComponent<Animator>().SetTrigger("stopWalk");
       if (currentPosTech > 0)
       {
           musuemPaintings[currentPosTech].SetActive(true);
           videoIsPlaying = true;
           videoFrameIsEnabled = true;
           paintingPlayer.Stop();
           paintingPlayer.Path = Application.persistentDataPath + "/" + videoPathPaintings[currentPosTech];
           paintingPlayer.Play();
       }
       else
       {
           paintingPlayer.Stop();

       }
    }
}
