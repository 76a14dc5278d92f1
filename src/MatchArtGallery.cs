/*
 * Art gallery match that readies a pair: it resets and disables its children's Single effects,
 * parks the pair at a fixed spot at reduced scale, records it and pops it in with iTween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DentedPixel;

public class MatchArtGallery : lib.Match
{
    public override void readyPair(GameObject currentpair)
    {
        foreach (Transform child in currentPair.transform)
        {
            // Every child must carry lib.Single; effects are set to 0 before the component is
            // disabled.
            if (child.GetComponent<lib.Single>().fillEffect) child.GetComponent<lib.Single>().FillAmountEffect(0);
            if (child.GetComponent<lib.Single>().alphaEffect) child.GetComponent<lib.Single>().AlphaOverEffect(0);
            child.GetComponent<lib.Single>().enabled = false;
        }

        currentPair.transform.localPosition = new Vector3(-577, -382, 0);
        // Scales to 40 percent of the current scale, e.g. 1 becomes 0.4, so repeated calls on one
        // pair shrink it further.
        currentPair.transform.localScale = currentPair.transform.localScale * 0.4f;
        Color32 temp = currentPair.GetComponent<Image>().color;
        currentPair.GetComponent<Image>().color = new Color32(temp.r, temp.g, temp.b, temp.a);
        listOfPairs.Add(currentPair);
        
        // Grows from zero to the scale just set over half a second, sending OnUpdateScale and
        // OnCompleteScale with the pair to this object.
        iTween.ScaleFrom(currentPair, iTween.Hash("scale", new Vector3(0, 0, 0),
                                       "time", 0.5f,
                                        "onComplete", "OnCompleteScale",
                                        "onCompleteTarget", gameObject,
                                        "onCompleteParams", currentPair,
                                        "onUpdate", "OnUpdateScale",
                                        "onUpdateTarget", gameObject,
                                        "onUpdateParams", currentPair));
    }
}
