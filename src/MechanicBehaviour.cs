/*
 * Switches the mechanic between walking and driving. Driving turns off its PlayerMove, both
 * cameras and the point light, and parents the body to the train. Stopping reverses each step and
 * parents the body back under the PlayerManager.
 */
using UnityEngine;

public class MechanicBehaviour : MonoBehaviour
{
    [SerializeField]
    private PlayerMove _playerMove;
    [SerializeField]
    private GameObject _body;
    [SerializeField]
    private GameObject _pointLight;

    public void DrivingTrain(bool isDriving)
    {
        if (isDriving)
        {
            _playerMove.enabled = false;
            // The body is a child of the train while driving, so the train's Translate moves carry
            // it along.
            _body.transform.parent = FindObjectOfType<TrainBehaviour>().transform;
            _playerMove.thisCamera.enabled = false;
            _playerMove.seccondCamera.enabled = false;
            _pointLight.SetActive(false);

        }
        else
        {
            _playerMove.thisCamera.enabled = true;
            _playerMove.seccondCamera.enabled = true;
            _playerMove.enabled = true;
            _body.transform.parent = FindObjectOfType<PlayerManager>().transform;
            _pointLight.SetActive(true);
        }
    }

}
