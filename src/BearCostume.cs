/*
 * Once ActivateParts supplies a target, every LateUpdate drops destroyed entries from both part
 * lists. It then deactivates and reactivates each Transform under the target that also appears in
 * _targetPartsToCopy. Before activation, LateUpdate does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BearCostume : MonoBehaviour
{
    [SerializeField, Header("This object will be copiying")]
    private Transform _copyTarget;
    
    //This items copy to _copyTarget
    [SerializeField] private List<Transform> _targetPartsToCopy;
    //This items copied from target
    [SerializeField] 
    private List<Transform> _currentParts;

    private bool _activated;

    public void ActivateParts(Transform targetCopy)
    {
        _activated = true;
        _copyTarget = targetCopy;
    }

    private void LateUpdate()
    {
        if (!_activated) return;

        Copy();
    }

    private void ClearParts()
    {
        // Unity's destroyed objects compare equal to null, so these calls remove parts destroyed
        // since the last frame before the target is searched.
        _targetPartsToCopy.RemoveAll(x => x == null);
        _currentParts.RemoveAll(x => x == null);
    }
    
    private void Copy()
    {
        ClearParts();
        
        _copyTarget
            .GetComponentsInChildren<Transform>()
            .Where(x => _targetPartsToCopy.Contains(x))
            .ToList()
            .ForEach(elem =>            {
                elem.gameObject.SetActive(false);
                elem.gameObject.SetActive(true);
            });
    }
}
