/*
 * Logs the spell that GameManager.GetSpell returns for every index triple made of 0s and 1s. It
 * then randomizes the recipes and logs all eight again, so the two passes can be compared in the
 * console.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SpellsRandomaizerTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.StartCoroutine(Prueba());
        ExecuteSkillTest();
    }

    IEnumerator Prueba()
    {
        // Resumes on the next frame, so the first query runs after this frame's Start calls.
        yield return null;
        GetTest();
        RuneArena.GameManager.Instance.RandomizeRecipes();
        Debug.Log("***************TEST 2*************************");
        GetTest();
    }

    private void ExecuteSkillTest()
    {
        
    }
    private void GetTest()
    {
        for (var i = 0; i < 2; i++)
        {
            for (var j = 0; j < 2; j++)
            {
                for (var k = 0; k < 2; k++)
                {
                    var s = RuneArena.GameManager.Instance.GetSpell(new[] { i, j, k });
                    // Each line carries its i,j,k triple, so the entries from both passes line up.
                    s.Effects.ForEach(X => Debug.Log(i + "," + j + "," + k + "  " + "Action->" + X.Action + " Source->" + X.SourceIndex + " Target->" + X.TargetIndex));
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
