/*
 * Plays the run clip every frame that W is held, and falls back to the normal clip whenever the
 * Animation component has stopped playing.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class CloudAnimation : MonoBehaviour 
{
    public Animation anim;
    public AnimationClip normal;
    public AnimationClip run;



    void Update()
    {
       
        if(Input.GetKey(KeyCode.W)){
        anim.clip = run;
        anim.Play(); 
        }
        if (!anim.isPlaying)
        {
            anim.clip = normal;
            anim.Play(); 
        }
        
        
    }


}
