// Stand-in for the iOSHapticFeedback plugin: records each haptic as the phone would play it.
using UnityEngine;

public class iOSHapticFeedback : MonoBehaviour
{
    public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure, None }

    static iOSHapticFeedback instance;

    public static iOSHapticFeedback Instance => instance;

    void Awake() => instance = this;

    public bool IsSupported() => true;

    public void Trigger(iOSFeedbackType type) => StandIn.Record("haptic: " + type);
}
