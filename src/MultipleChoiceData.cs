using UnityEngine;

/// <summary>
/// The questions and answers of a quiz scene, set in the Inspector. A question marks each blank with
/// underscores ("I ___ a cat."). answers[i] lists the options of question i separated by '#', the
/// correct one first ("have#has#having"); with several blanks, each option gives one part per blank
/// separated by " ... " ("is ... in#are ... on").
/// </summary>
public class MultipleChoiceData : MonoBehaviour
{
    [TextArea]
    public string[] questions;
    public string[] answers;
}
