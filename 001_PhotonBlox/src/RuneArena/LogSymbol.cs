/*
 * Animates one symbol of the on-screen choice log. It starts fully transparent, eases its alpha
 * toward 1 after Start, glides toward a target height whenever SlideUp raises that target, and
 * after Fade eases its alpha toward 0 and destroys its own object. GameManager creates, positions
 * and tracks the instances, and this class only animates them.
 */
using RuneArena;
using UnityEngine;
using UnityEngine.UI;

namespace RuneArena
{
  [RequireComponent(typeof(Image))]
  public class LogSymbol : MonoBehaviour
  {
    public Image ImageRef;
    public float FollowTimeStep = 0.1f;
    public float FollowTolerance = 0.1f;
    public float AlphaTimeStep = 0.1f;
    public float AlphaTolerance = 0.1f;
    
    [HideInInspector] public int LineIndex;

    private float _desiredY;
    private bool _isMoving;
    private bool _isAppearing;
    private bool _isFading;
    
    void Awake()
    { 
      // Falls back to the Image that RequireComponent guarantees on this object.
      if (ImageRef == null)
      {
        ImageRef = GetComponent<Image>();
      }

      var color = ImageRef.color;
      ImageRef.color = new Color(color.r, color.g, color.b, 0);
    }

    void Start()
    {
      _desiredY = ImageRef.rectTransform.anchoredPosition.y;
      _isAppearing = true;
    }
    
    void Update()
    { 
      if (_isMoving)
      {
        var v2 = ImageRef.rectTransform.anchoredPosition;
        // Moves a fixed fraction of the remaining gap each frame. With a step of 0.1, a 30-unit
        // gap becomes 27, then 24.3, and movement stops once the gap is within FollowTolerance.
        ImageRef.rectTransform.anchoredPosition = new Vector2(v2.x, Mathf.Lerp(v2.y, _desiredY, FollowTimeStep)); 

        if (Mathf.Abs(_desiredY - ImageRef.rectTransform.anchoredPosition.y) <= FollowTolerance)
        {
          _isMoving = false;
        }
      }

      // Appearing takes priority, so a Fade requested while the symbol is still appearing only
      // starts once alpha is within AlphaTolerance of 1.
      if (_isAppearing)
      {
        var color = ImageRef.color;
        ImageRef.color = new Color(color.r, color.g, color.b, Mathf.Lerp(ImageRef.color.a, 1, AlphaTimeStep));
        
        if(Mathf.Abs(ImageRef.color.a-1)<= AlphaTolerance) 
        { 
          _isAppearing = false;
        }
      }
      else if (_isFading)
      {
        var color = ImageRef.color;
        ImageRef.color = new Color(color.r, color.g, color.b, Mathf.Lerp(ImageRef.color.a, 0, AlphaTimeStep));
        
        // With a step of 0.1 from full alpha, alpha falls to the tolerance of 0.1 after about 22
        // frames, and the object is then destroyed.
        if(Mathf.Abs(ImageRef.color.a)<= AlphaTolerance)
        { 
          _isFading = false;
          Destroy(gameObject);
        }
      }
    }

    public void SlideUp(float distance)
    {
      // Adds to the target, so calls stack. Two calls of 25 raise the target by 50, even during a
      // slide.
      _desiredY += distance;
      _isMoving = true;
    }

    public void Fade()
    {
      //border fade:
      _isFading = true;
    }

  }
}
