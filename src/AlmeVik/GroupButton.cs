/*
 * Empty abstract MonoBehaviour; ButtonToggle uses it as the type of its group reference.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class GroupButton : MonoBehaviour
    {
        
    }
}
