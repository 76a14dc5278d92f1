using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins the object endlessly about world Y. One turn takes 5 × speed seconds, so speed 2 gives 10s
/// per turn.
/// </summary>
public class RotateObject : MonoBehaviour
{
    public float speed;
    public bool clockWise;
	// Use this for initialization
	void Start ()
    {
		
	}

    void OnEnable()
    {
        // The spin of an earlier enable is dropped, so enables do not stack spins.
        transform.DOKill();
        int dir = clockWise ? 1 : -1;
        // Incremental loops add 360° on each cycle, so the spin continues without snapping back.
        transform.DORotate(new Vector3(0, (360 * dir), 0), 5 * speed, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }
}
