using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of FunnyFacts on the menu, picked at random; the same fact may come twice in a row.
/// </summary>
public class FunnyFactsController : MonoBehaviour {

    [Header("Funny Fact Text")]
    public Text T_FunnyFact;

    [Header("Funny Facts")]
    public string[] FunnyFacts = {
        "The first bicycles had no pedals.",
        "No bike was harmed in the making of this game.",
        "Landing on the roof is not a trick.",
        "Gems taken before a crash are kept.",
        "A flip only counts once the bike is round again."
    };

    void Start () {
        NewFunnyFact();
    }

    public void NewFunnyFact(){
        T_FunnyFact.text = FunnyFacts[Random.Range(0, FunnyFacts.Length)];
    }
}
