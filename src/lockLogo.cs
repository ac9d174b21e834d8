/*
 * Unlocks by video when VideoAppear is 1, or by coins through PlayerController.UnLockByCoin when
 * it is 0; any other value does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class lockLogo : MonoBehaviour
{
    public Service service;
    
    public void UnLockByTwo(){
        if(GlobalValue.VideoAppear == 1){
            service.CallVideo(3);
        }else if(GlobalValue.VideoAppear == 0){
            PlayerController.instance.UnLockByCoin();
        }
    }
}
