/*
 * Keeps child Text components in step with dynamic fonts: when any listed font rebuilds its glyph
 * texture, each tracked Text is told to regenerate.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITextRefresher : MonoBehaviour {

  [SerializeField]
  private Font[] fonts;

  private List<Text> texts;

  private bool isInited;

  public void Init() {
    // Includes inactive children, so hidden texts are refreshed too.
    texts = new List<Text>(GetComponentsInChildren<Text>(true));
    for (int i = 0; i < fonts.Length; i++) {
      Font font = fonts[i];
      font.textureRebuildCallback += OnTextureRebuildCallback;
    }
    isInited = true;
  }

  public void Add(Text text) {
    // Before Init the list is null, and Add and Remove do nothing.
    if (texts != null) {
      texts.Add(text);
    }
  }

  public void Remove(Text text) {
    if (texts != null) {
      texts.Remove(text);
    }
  }

  void OnDestroy() {
    if (!isInited) {
      return;
    }
    for (int i = 0; i < fonts.Length; i++) {
      Font font = fonts[i];
      font.textureRebuildCallback -= OnTextureRebuildCallback;
    }
  }

  void OnTextureRebuildCallback() {
    for (int i = 0; i < texts.Count; i++) {
      texts[i].FontTextureChanged();
    }
  }

}
