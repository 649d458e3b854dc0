/*
 * Turns a click on this object's collider into a tower placement request to GameManager at its
 * position lowered by 0.025 on y, then blocks repeat requests through estouEmUso.
 */
using UnityEngine;
using System.Collections.Generic; // Para usar Lists

public class TowerCreator : MonoBehaviour {
    [HideInInspector]
    public bool estouEmUso;

    void Start()
    {
        estouEmUso = false;
    }

    void OnMouseDown()
    {
        if (estouEmUso == false)
        {
            // Chamando criacao de plataforma pelo GameManager
            GameManager.Instance.CriandoTorreSelecionou(new Vector3(transform.position.x, transform.position.y - 0.025f, transform.position.z), this);
            estouEmUso = true;
        }
    }
}
