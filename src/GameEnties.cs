/*
 * Awake publishes this component as the static hub other scripts use to reach the player, level
 * stitcher, audio and coin list, so it must run before they read it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEnties : MonoBehaviour
{
    public static GameEnties _gameEnties;
    public PlayerController _playerController;
    public ObjectStitcher _objectStitcher;
    public GameObject _currentActiveMenu;
    public AudioPlayer _AudioPlayer;
    public List<GameElements> _GameElements;
    public AudioSource _backGrounMusic;
     void Awake ()
    {
        _gameEnties = this;
        _AudioPlayer = GetComponent<AudioPlayer>();
    }
}
