/*
 * Looks up an Animator on this object or its children when woken, then keeps it disabled from
 * Start on until something enables it again.
 */
using UnityEngine;

public class FXCaptureAbilityController : MonoBehaviour
{
  public bool isActive;
  private Animator _animator;

  // Use this for initialization
  private void Awake()
  {
      if (_animator == null)
      {
          _animator = GetComponentInChildren<Animator>();
      }
  }

  private void Start()
  {
    ToggleAnimator(false);
  }

  private void ToggleAnimator(bool toggle)
  {
      // An object with no Animator anywhere in its hierarchy is skipped here instead of throwing.
      if (_animator)
      {
          _animator.enabled = toggle;
      }
  }

  // Update is called once per frame
  private void Update ()
  {
	
  }
}
