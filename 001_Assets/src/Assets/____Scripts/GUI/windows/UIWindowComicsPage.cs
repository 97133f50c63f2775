/*
 * Stores one page's serialized text and exposes it read-only.
 */
using UnityEngine;

public class UIWindowComicsPage: MonoBehaviour {

    [SerializeField]
    private string text = string.Empty;

    public string Text{ get { return text; } }
}
