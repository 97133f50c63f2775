/*
 * Shows the enemy squad about to be fought and handles the attack choice; StartInit must set
 * Instance before the static members are used. The squad comes from globalMapFlag when one exists,
 * otherwise from caveEntered.
 */
using System.Collections.Generic;
using UnityEngine;

public class mDetachmentEnemies : MonoBehaviour
 {
    public pContainerItems containerEnemies;

    [SerializeField] UILabel[] labels;

    public static mDetachmentEnemies Instance;

    public static bool IgnoryCloseAttackEnemy = false;

    public static void UpdateContent()
     {
        Instance.containerEnemies.ApplyContent( new List<SquadOfEnemies.Content>( globalMapFlag.Instance != null ? globalMapFlag.Instance.Squad : caveEntered.enemies ), true );
      Instance.labels[ 0 ].text = globalMapFlag.Instance != null ? mArmy.chanceToWin( globalMapFlag.Instance.Squad, mArmy.currentSquad ) : mArmy.chanceToWin( caveEntered.enemies, mArmy.currentSquad );
     }

    public static int Click
     {
        set
         {
            // IgnoryCloseAttackEnemy skips closing the window for one call only and then resets.
            if ( !IgnoryCloseAttackEnemy )
             {
                myWin.Panel( _WindowPanel.Window.AttackEnemy, false );
             }
            else IgnoryCloseAttackEnemy = false;

            switch ( value )
             {
                // Value 0 attacks: with no units in the current squad it shows message 99 and
                // stops; otherwise it attacks at the map flag or loads the cave's battle location.
                // Other values only close the window.
                case 0:
                 {
                    if ( mArmy.currentSquad.Count < 1 )
                     {
                        BrameroSpeak.ShowMessage( LangXML.Label( 99 ) );
                        return;
                     }

                    if ( globalMapFlag.Instance != null )
                     {
                        mapUnit.Instance.Attacked( globalMapFlag.Instance.transform.position );
                     }
                    else
                        if ( caveEntered.Instance != null )
                         {
                            Manager.Load( _DataLocation.TypeLocation.Battle, caveEntered.Instance.BattleLocation );
                         }
                 }
                break;

                case 1:
                    break;
             }
         }
     }

    public void StartInit()
     {
        Instance = this;
     }
 }
