/*
 * Turns off four warnings for this file: missing XML doc comments (CS1591), use of obsolete
 * members (CS0612), CLS-compliance attributes on members (CS3021) and naming-style rules
 * (IDE1006). The matching restore at the bottom ends the scope with this file.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using VelteVio.Scala40;

/// <summary>
/// A protobuf-net TypeModel written out by hand: each supported type has a static Write/Read pair
/// that emits and consumes protobuf fields directly. The base TypeModel calls GetKeyImpl to turn a
/// Type into an integer key, then calls Serialize or Deserialize with that key, and a switch there
/// picks the typed overload. Nested objects recurse into the same overloads through sub-items, so
/// writing a GameReplay walks its GameInitializer, MatchState and every GameAction in one pass.
/// </summary>
public sealed class Scala40Serializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Type-to-key table read by GetKeyImpl. Each key is a case label in Serialize and Deserialize,
    /// so a key here and its case there must name the same type. The seven action types,
    /// ConfirmOpen through StartGame, all map to 9, the GameAction key. A Discard passed at top
    /// level is therefore written by Write(GameAction), which wraps it under its subtype field
    /// number, and reading back through key 9 recreates the Discard. The capacity of 21 equals the
    /// number of entries.
    /// </summary>
    private static readonly global::System.Collections.Generic.Dictionary<global::System.Type, int> knownTypes = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(21)
    {
        // A new action subtype needs an entry here with key 9 and a branch in both
        // Write(GameAction) and Read(GameAction) with an unused field number. Without the entry,
        // GetKeyImpl returns -1 for that type.
        [typeof(global::VelteVio.Scala40.ConfirmOpen)] = 9,
        [typeof(global::VelteVio.Scala40.CompositeAction)] = 9,
        [typeof(global::VelteVio.Scala40.Discard)] = 9,
        [typeof(global::VelteVio.Scala40.MakeRun)] = 9,
        [typeof(global::VelteVio.Scala40.PickUp)] = 9,
        [typeof(global::VelteVio.Scala40.Draw)] = 9,
        [typeof(global::VelteVio.Scala40.StartGame)] = 9,
        [typeof(global::VelteVio.Scala40.Card)] = 7,
        [typeof(global::VelteVio.Scala40.GameState)] = 8,
        [typeof(global::VelteVio.Scala40.GameAction)] = 9,
        [typeof(global::VelteVio.Scala40.GameReplay)] = 10,
        [typeof(global::VelteVio.Scala40.MatchState)] = 11,
        [typeof(global::VelteVio.Scala40.SerializedCard)] = 12,
        [typeof(global::VelteVio.Scala40.GameVariants)] = 13,
        [typeof(global::VelteVio.Scala40.SimpleZone)] = 14,
        [typeof(global::VelteVio.Scala40.Player)] = 15,
        [typeof(global::VelteVio.Scala40.TurnPhase)] = 16,
        [typeof(global::VelteVio.Scala40.RunZone)] = 17,
        [typeof(global::VelteVio.Scala40.RunId)] = 18,
        [typeof(global::VelteVio.Scala40.GameInitializer)] = 19,
        [typeof(global::VelteVio.Scala40.Run)] = 20
    };

    #region Card Serializer
    /// <summary>
    /// Writes a Card as a message with one field, the card's Id as a varint in field 1. Only
    /// SerializedCard instances get through. The cast throws InvalidCastException for any other
    /// Card type, and the GetType check rejects subclasses of SerializedCard, so the bytes match
    /// what Write(SerializedCard) produces.
    /// </summary>
    private static  void Write(Card obj, global::ProtoBuf.ProtoWriter dest)
{
        var serializedCard = (global::VelteVio.Scala40.SerializedCard)obj;
        if (serializedCard.GetType() != typeof(global::VelteVio.Scala40.SerializedCard))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.SerializedCard), serializedCard.GetType());
        // Id is written even when it is zero, so a reader always sees field 1 for a card. An Id of
        // 5 goes out as the bytes 0x08 0x05: the tag (1<<3)|0 = 8, then the varint 5.
        var field0 = serializedCard.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        
    }
    /// <summary>
    /// Reads a card message and returns it typed as Card. List readers pass null to get a fresh
    /// card; an existing SerializedCard passed in is filled in place, and any other Card passed in
    /// throws at the cast.
    /// </summary>
    private static Card Read(Card obj, global::ProtoBuf.ProtoReader source)
{
        var serializedCard = (global::VelteVio.Scala40.SerializedCard)obj;
        int num;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Fields are dispatched by number, so their order on the wire does not matter.
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                // The instance is created on the first field, so an object passed in is updated
                // rather than replaced. NoteObject registers a new instance with the reader right
                // after construction, before any field is set on it.
                case 1: { if (serializedCard == null) { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); serializedCard = __newRef; };
                    var val0 = source.ReadInt32();
                    serializedCard.Id = val0;
                    break;
                }

                // An unknown field number still forces an instance to exist, then SkipField drops
                // its value. Data that carries extra fields therefore loads without error.
                default:
                    { if (serializedCard == null) { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); serializedCard = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        // A message with zero fields reaches this point with serializedCard still null when
        // nothing was passed in. Creating the card here means the method never returns null.
        if (serializedCard == null)
        { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); serializedCard = __newRef; };
        
        // The SerializedCard goes back out through obj, typed as its Card base.
        obj = serializedCard;

        return obj;
}
    
    #endregion

    #region GameState Serializer
    /// <summary>
    /// Writes a GameState's ten fields in ascending field-number order, accepting only exact
    /// GameState instances. Members are skipped when null or zero, except CurrentPlayerId, which is
    /// always written. Each nested member becomes a length-delimited sub-message.
    /// </summary>
    private static  void Write(GameState obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.GameState))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.GameState), obj.GetType());
        // Variants is written as an int varint, and only when it differs from the enum's default.
        // The reader converts it back through Convert.ToByte, so its numeric value must stay
        // within 0..255 to survive a round trip.
        var field0 = obj.Variants;
        if (field0 != default(global::VelteVio.Scala40.GameVariants))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)field0, dest);
        }
        // Every nested member follows the same shape: a header with wire type String
        // (length-delimited), StartSubItem, the member's own Write overload, then EndSubItem with
        // the same token. The token pairs start with end, so nested sub-items must close in
        // reverse order of opening. Field 2 with wire type String gives the tag (2<<3)|2 = 18.
        var ttMazzo = obj.Mazzo;
        if (ttMazzo != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttMazzo, dest);
            Write(ttMazzo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        var ttScarti = obj.Scarti;
        if (ttScarti != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttScarti, dest);
            Write(ttScarti, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        // Players is written as repeated field 4, one sub-message per player, in array order. Null
        // slots are skipped. A three-slot array holding one null reads back as two players, with
        // every later index moved down by one.
        var seq = obj.Players;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                if (elem != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                    Write(elem, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
                }
            }
        }
        // CurrentPlayerId is written even when it is zero, unlike StartingPlayerId and WinnerId,
        // so field 5 is always on the wire.
        var field4 = obj.CurrentPlayerId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field4, dest);
        // TurnPhase is skipped when it equals the enum's default value. When it is written, the
        // number comes from the switch below (None 0, Draw 1, Play 2), not from the enum's own
        // numeric value, so the wire mapping stays the same even if the enum members are
        // renumbered.
        var ttTurnPhase = obj.TurnPhase;
        if (ttTurnPhase != default(TurnPhase))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            switch (ttTurnPhase)
            { case TurnPhase.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;
                case TurnPhase.Draw:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;
                case TurnPhase.Play:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;
                // Any value other than the three named members makes ThrowEnumException throw. The
                // field header has already been emitted at that point.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, ttTurnPhase);
                    break;
            }
        }
        // StartingPlayerId is field 7 and is left out when zero. A reader then keeps whatever the
        // target object already held.
        var field6 = obj.StartingPlayerId;
        if (field6 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field6, dest);
        }
        // WinnerId uses SignedVariant, protobuf's zigzag encoding, so small negative numbers stay
        // short: -1 becomes 1 and takes one byte, and 1 becomes 2. A plain varint would write any
        // negative int32 as ten bytes. The reader has to hint the same wire type, as case 8 of
        // Read does, or it would take the raw zigzag number as the value.
        var field7 = obj.WinnerId;
        if (field7 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.SignedVariant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field7, dest);
        }
        var ttGiochi = obj.Giochi;
        if (ttGiochi != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttGiochi, dest);
            Write(ttGiochi, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        // CumulatedTurn is field 10 and is left out when zero.
        var field9 = obj.CumulatedTurn;
        if (field9 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field9, dest);
        }
        
    }
    /// <summary>
    /// Reads a GameState, creating one on the first field if obj is null. Passing an existing
    /// GameState merges into it: scalar fields overwrite, nested members are read into the objects
    /// already present, and Players is appended to. The result is never null.
    /// </summary>
    private static GameState Read(GameState obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    // Convert.ToByte throws OverflowException for a wire value below 0 or above
                    // 255. A Variants of 300 on the wire therefore fails the whole read rather
                    // than wrapping around.
                    var val0 = (global::VelteVio.Scala40.GameVariants) global::System.Convert.ToByte(source.ReadInt32());
                    obj.Variants = val0;
                    break;
                }

                // The current Mazzo is handed to its Read, so a repeated field 2 merges into the
                // same object. The property is reassigned only when that read returns non-null.
                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.Mazzo;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttMazzo = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttMazzo != null) obj.Mazzo = ttMazzo;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.Scarti;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttScarti = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttScarti != null) obj.Scarti = ttScarti;
                    break;
                }

                // Players is an array and cannot grow in place. The do/while gathers consecutive
                // field-4 entries into a list, continuing while TryReadFieldHeader finds the same
                // field number next. A new array is then built with the old players followed by
                // the new ones.
                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var existing = obj.Players;
                    var added = new System.Collections.Generic.List<global::VelteVio.Scala40.Player>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val3 = Read((global::VelteVio.Scala40.Player) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); added.Add(val3);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    // With an existing array of 2 players and 3 entries read, the merged array has
                    // length 5: old players at indices 0 and 1, new ones at 2 to 4. If field 4
                    // appears again later, not adjacent to the first run, this case runs again and
                    // appends once more.
                    var existingLength = existing == null ? 0 : existing.Length;
                    var merged = new global::VelteVio.Scala40.Player[existingLength + added.Count];
                    if (existingLength != 0) existing.CopyTo(merged, 0);
                    added.CopyTo(merged, existingLength);
                    obj.Players = merged;
                    break;
                }

                case 5: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val4 = source.ReadInt32();
                    obj.CurrentPlayerId = val4;
                    break;
                }

                case 6: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    TurnPhase val5;
                    // Mirrors the write switch: wire 0, 1 and 2 map to None, Draw and Play, and
                    // any other number throws through ThrowEnumException. The default assignment
                    // after the throw only satisfies C#'s definite-assignment rule.
                    var wireValue = source.ReadInt32();
                    switch (wireValue)
                    {
                        case 0:
                            val5 = TurnPhase.None;
                            break;
                        case 1:
                            val5 = TurnPhase.Draw;
                            break;
                        case 2:
                            val5 = TurnPhase.Play;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::VelteVio.Scala40.TurnPhase), wireValue);
                            val5 = default(TurnPhase);
                            break;
                    }
                    obj.TurnPhase = val5;
                    break;
                }

                case 7: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val6 = source.ReadInt32();
                    obj.StartingPlayerId = val6;
                    break;
                }

                // Field 8 was written zigzag encoded. Hint makes the reader decode the next value
                // as SignedVariant, so a wire 1 becomes -1 instead of 1.
                case 8: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    source.Hint(global::ProtoBuf.WireType.SignedVariant);
                    var val7 = source.ReadInt32();
                    obj.WinnerId = val7;
                    break;
                }

                case 9: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.Giochi;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttGiochi = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttGiochi != null) obj.Giochi = ttGiochi;
                    break;
                }

                case 10: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val9 = source.ReadInt32();
                    obj.CumulatedTurn = val9;
                    break;
                }

                // Unknown fields are skipped once an instance exists, so extra fields do not stop
                // the read.
                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        // A GameState message with no fields still yields a new, registered instance, so callers
        // never get null.
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.GameState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region GameVariants Serializer
    /// <summary>
    /// Writes a GameVariants value as field 1, holding its int value as a varint. There is no
    /// default check here, unlike the Variants member of GameState, so a zero value is written as
    /// well.
    /// </summary>
    private static  void Write(GameVariants obj, global::ProtoBuf.ProtoWriter dest)
{
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)obj, dest);
}
    /// <summary>
    /// Reads only the varint value, with no field header. It ignores obj entirely, so the result
    /// depends only on the wire. The value must fit in a byte, or Convert.ToByte throws
    /// OverflowException.
    /// </summary>
    private static GameVariants Read(GameVariants obj, global::ProtoBuf.ProtoReader source)
=> (global::VelteVio.Scala40.GameVariants)global::System.Convert.ToByte(source.ReadInt32());
    
    #endregion

    #region SimpleZone Serializer
    /// <summary>
    /// Writes a SimpleZone as repeated field 1, one card sub-message per element of Cards, in
    /// enumeration order. A null Cards writes no field at all, which reads back the same as an
    /// empty zone.
    /// </summary>
    private static  void Write(SimpleZone obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.SimpleZone))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.SimpleZone), obj.GetType());
        var seq = obj.Cards;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads a SimpleZone. If Cards already holds a list, the cards are appended to that same list
    /// and the property is not set again. If Cards is null, a new list is made and assigned once
    /// the run of cards has been read.
    /// </summary>
    private static SimpleZone Read(SimpleZone obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.SimpleZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    // Two variables track the list: __tmp__ref keeps the original reference and
                    // __tmpRef is the list being filled. The ReferenceEquals check afterwards
                    // tells them apart, so the setter runs only when a new list was created.
                    var __tmpRef = obj.Cards;System.Collections.Generic.List<Card> __tmp__ref = __tmpRef;
                    if (__tmp__ref == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.Card>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Each card is read with a null target, so every element added is a fresh
                        // SerializedCard typed as Card.
                        var val0 = Read((global::VelteVio.Scala40.Card) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val0);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.Cards = __tmpRef;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.SimpleZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.SimpleZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region Player Serializer
    /// <summary>
    /// Writes a Player. Id (field 1) and Apertura (field 3) are written even when zero. Mano,
    /// PickedWaste and PickedJoker are nested sub-messages written only when non-null. These field
    /// numbers must match the cases in Read(Player).
    /// </summary>
    private static  void Write(Player obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.Player))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.Player), obj.GetType());
        var field0 = obj.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        var ttMano = obj.Mano;
        if (ttMano != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttMano, dest);
            Write(ttMano, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        var field2 = obj.Apertura;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field2, dest);
        var ttPickedWaste = obj.PickedWaste;
        if (ttPickedWaste != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttPickedWaste, dest);
            Write(ttPickedWaste, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        var ttPickedJoker = obj.PickedJoker;
        if (ttPickedJoker != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttPickedJoker, dest);
            Write(ttPickedJoker, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        
    }
    /// <summary>
    /// Reads a Player, creating one on the first field if none was passed. Nested members are read
    /// into any objects already present and replaced only when the read returns non-null. Fields
    /// missing from the wire keep their existing values.
    /// </summary>
    private static Player Read(Player obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.Id = val0;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.Mano;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttMano = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttMano != null) obj.Mano = ttMano;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val2 = source.ReadInt32();
                    obj.Apertura = val2;
                    break;
                }

                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.PickedWaste;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttPickedWaste = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttPickedWaste != null) obj.PickedWaste = ttPickedWaste;
                    break;
                }

                case 5: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.PickedJoker;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttPickedJoker = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttPickedJoker != null) obj.PickedJoker = ttPickedJoker;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.Player(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region TurnPhase Serializer
    /// <summary>
    /// Writes a TurnPhase as field 1, using the fixed wire numbers None 0, Draw 1 and Play 2. Any
    /// other value throws through ThrowEnumException after the header has been written.
    /// </summary>
    private static  void Write(TurnPhase obj, global::ProtoBuf.ProtoWriter dest)
{
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        switch (obj)
        { case TurnPhase.None:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;
            case TurnPhase.Draw:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case TurnPhase.Play:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, obj);
                break;
        }
}
    /// <summary>
    /// Reads only the value, with no header, and ignores obj. The same three wire numbers map back,
    /// and anything else throws. ReadBoxedTurnPhase calls this overload.
    /// </summary>
    private static TurnPhase Read(TurnPhase obj, global::ProtoBuf.ProtoReader source)
{
        TurnPhase val;
        var wireValue = source.ReadInt32();
        switch (wireValue)
        {
            case 0:
                val = TurnPhase.None;
                break;
            case 1:
                val = TurnPhase.Draw;
                break;
            case 2:
                val = TurnPhase.Play;
                break;
            default:
                source.ThrowEnumException(typeof(global::VelteVio.Scala40.TurnPhase), wireValue);
                val = default(TurnPhase);
                break;
        }
        return val;
}
    
    #endregion

    #region RunZone Serializer
    /// <summary>
    /// Writes a RunZone as repeated field 1, one sub-message per Run, in the order of Runs. A null
    /// Runs writes no field.
    /// </summary>
    private static  void Write(RunZone obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.RunZone))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.RunZone), obj.GetType());
        var seq = obj.Runs;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads a RunZone. Runs are appended to an existing Runs list, or a new list is assigned when
    /// Runs was null, using the same reference check as the card lists. Each run starts from a null
    /// target, so every element is a fresh Run.
    /// </summary>
    private static RunZone Read(RunZone obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.RunZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.Runs;System.Collections.Generic.List<Run> __tmp__ref = __tmpRef;
                    if (__tmp__ref == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.Run>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val0 = Read((global::VelteVio.Scala40.Run) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val0);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.Runs = __tmpRef;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.RunZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.RunZone(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region RunId Serializer
    /// <summary>
    /// Writes a RunId as a single field, Value in field 1, present even when zero.
    /// </summary>
    private static  void Write(RunId obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.RunId))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.RunId), obj.GetType());
        var field0 = obj.Value;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        
    }
    /// <summary>
    /// Reads a RunId. An existing instance has its Value overwritten. An empty message yields a new
    /// RunId whose Value is whatever its constructor leaves.
    /// </summary>
    private static RunId Read(RunId obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.RunId(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.Value = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.RunId(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.RunId(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region GameInitializer Serializer
    /// <summary>
    /// Writes a GameInitializer. numberOfPlayers, variants and randomSeed go out unconditionally as
    /// fields 1 to 3, so a zero seed still appears on the wire. matchState is an optional nested
    /// message in field 4.
    /// </summary>
    private static  void Write(GameInitializer obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.GameInitializer))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.GameInitializer), obj.GetType());
        var fieldOf0 = obj.numberOfPlayers;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(fieldOf0, dest);
        // The enum goes out as its int value. The reader converts it back through Convert.ToByte,
        // so a value above 255 does not survive a round trip.
        var fieldOf1 = obj.variants;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32((int)fieldOf1, dest);
        var fieldOf2 = obj.randomSeed;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(fieldOf2, dest);
        var ttmatchState = obj.matchState;
        if (ttmatchState != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttmatchState, dest);
            Write(ttmatchState, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        
    }
    /// <summary>
    /// Reads a GameInitializer field by field. A matchState that is already present is read into
    /// rather than replaced, so a field 4 that carries only some members overwrites just those.
    /// </summary>
    private static GameInitializer Read(GameInitializer obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.numberOfPlayers = val0;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    // Uses the same byte conversion as GameState: a wire value of 256 or -1 throws
                    // OverflowException.
                    var val1 = (global::VelteVio.Scala40.GameVariants) global::System.Convert.ToByte(source.ReadInt32());
                    obj.variants = val1;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val2 = source.ReadInt32();
                    obj.randomSeed = val2;
                    break;
                }

                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.matchState;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttmatchState = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttmatchState != null) obj.matchState = ttmatchState;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.GameInitializer(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region Run Serializer
    /// <summary>
    /// Writes a Run. Cards is repeated field 1, Id (field 2) and Owner (field 4) are always
    /// written, and JokerReplacement is an optional nested field 3. Fields go out in number order,
    /// but the reader accepts any order.
    /// </summary>
    private static  void Write(Run obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.Run))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.Run), obj.GetType());
        var seq = obj.Cards;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }

        var fieldOf1 = obj.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(fieldOf1, dest);
        var ttJokerReplacement = obj.JokerReplacement;
        if (ttJokerReplacement != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttJokerReplacement, dest);
            Write(ttJokerReplacement, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        // Owner is written even when zero, so a reader always gets field 4 and overwrites any
        // Owner it already had.
        var fieldOf3 = obj.Owner;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(fieldOf3, dest);
        
    }
    /// <summary>
    /// Reads a Run. Cards are appended as in SimpleZone, Id and Owner are overwritten, and
    /// JokerReplacement is read into the existing object when there is one.
    /// </summary>
    private static Run Read(Run obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.Cards;System.Collections.Generic.List<Card> __tmp__ref = __tmpRef;
                    if (__tmp__ref == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.Card>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val0 = Read((global::VelteVio.Scala40.Card) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val0);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.Cards = __tmpRef;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val1 = source.ReadInt32();
                    obj.Id = val1;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.JokerReplacement;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttJokerReplacement = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttJokerReplacement != null) obj.JokerReplacement = ttJokerReplacement;
                    break;
                }

                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val10 = source.ReadInt32();
                    obj.Owner = val10;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.Run(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region Subtype Callbacks
    /// <summary>
    /// Maps a Type to its case key in Serialize and Deserialize, so typeof(Draw) gives 9 and
    /// typeof(Card) gives 7. Any type not in knownTypes gets -1 rather than an exception, and that
    /// includes subclasses of listed types, because the lookup is by exact Type.
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type)
        => knownTypes.TryGetValue(type, out var key) ? key : -1;

    /// <summary>
    /// Dispatches by key to the typed Write overload, casting value to that type. A value whose
    /// runtime type does not fit the key throws InvalidCastException. Keys outside 0..20 return
    /// without writing anything.
    /// </summary>
    protected override  void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        switch (key)
        { case 0: Write((global::VelteVio.Scala40.ConfirmOpen)value, dest); return;
            case 1: Write((global::VelteVio.Scala40.CompositeAction)value, dest); return;
            case 2: Write((global::VelteVio.Scala40.Discard)value, dest); return;
            case 3: Write((global::VelteVio.Scala40.MakeRun)value, dest); return;
            case 4: Write((global::VelteVio.Scala40.PickUp)value, dest); return;
            case 5: Write((global::VelteVio.Scala40.Draw)value, dest); return;
            case 6: Write((global::VelteVio.Scala40.StartGame)value, dest); return;
            case 7: Write((global::VelteVio.Scala40.Card)value, dest); return;
            case 8: Write((global::VelteVio.Scala40.GameState)value, dest); return;
            // Key 9 goes through Write(GameAction), which picks the field number from the runtime
            // subtype. Every action type mapped to 9 is therefore written with its subtype
            // recorded.
            case 9: Write((global::VelteVio.Scala40.GameAction)value, dest); return;
            case 10: Write((global::VelteVio.Scala40.GameReplay)value, dest); return;
            case 11: Write((global::VelteVio.Scala40.MatchState)value, dest); return;
            case 12: Write((global::VelteVio.Scala40.SerializedCard)value, dest); return;
            case 13: Write((global::VelteVio.Scala40.GameVariants)value, dest); return;
            case 14: Write((global::VelteVio.Scala40.SimpleZone)value, dest); return;
            case 15: Write((global::VelteVio.Scala40.Player)value, dest); return;
            case 16: Write((global::VelteVio.Scala40.TurnPhase)value, dest); return;
            case 17: Write((global::VelteVio.Scala40.RunZone)value, dest); return;
            case 18: Write((global::VelteVio.Scala40.RunId)value, dest); return;
            case 19: Write((global::VelteVio.Scala40.GameInitializer)value, dest); return;
            case 20: Write((global::VelteVio.Scala40.Run)value, dest); return;
            default: return;
        }
    }
    /// <summary>
    /// Dispatches by key to the typed Read overload. value is passed as the object to merge into,
    /// null for a fresh read, and the result comes back boxed as object. Unknown keys return null
    /// without reading anything.
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        switch (key)
        { case 0: return Read((global::VelteVio.Scala40.ConfirmOpen)value, source);
            case 1: return Read((global::VelteVio.Scala40.CompositeAction)value, source);
            case 2: return Read((global::VelteVio.Scala40.Discard)value, source);
            case 3: return Read((global::VelteVio.Scala40.MakeRun)value, source);
            case 4: return Read((global::VelteVio.Scala40.PickUp)value, source);
            case 5: return Read((global::VelteVio.Scala40.Draw)value, source);
            case 6: return Read((global::VelteVio.Scala40.StartGame)value, source);
            case 7: return Read((global::VelteVio.Scala40.Card)value, source);
            case 8: return Read((global::VelteVio.Scala40.GameState)value, source);
            // For key 9, the runtime type of the result is whichever action subtype field was on
            // the wire, never GameAction itself.
            case 9: return Read((global::VelteVio.Scala40.GameAction)value, source);
            case 10: return Read((global::VelteVio.Scala40.GameReplay)value, source);
            case 11: return Read((global::VelteVio.Scala40.MatchState)value, source);
            case 12: return Read((global::VelteVio.Scala40.SerializedCard)value, source);
            // Value types go through ReadBoxedGameVariants and ReadBoxedTurnPhase, because a null
            // object cannot be cast straight to an enum.
            case 13: return ReadBoxedGameVariants(value, source);
            case 14: return Read((global::VelteVio.Scala40.SimpleZone)value, source);
            case 15: return Read((global::VelteVio.Scala40.Player)value, source);
            case 16: return ReadBoxedTurnPhase(value, source);
            case 17: return Read((global::VelteVio.Scala40.RunZone)value, source);
            case 18: return Read((global::VelteVio.Scala40.RunId)value, source);
            case 19: return Read((global::VelteVio.Scala40.GameInitializer)value, source);
            case 20: return Read((global::VelteVio.Scala40.Run)value, source);
            default: return null;
        }
    }

    /// <summary>
    /// Unboxes the initial value before calling Read(GameVariants). Null becomes the enum default,
    /// and a non-null value must be a boxed GameVariants or the unboxing cast throws. Read ignores
    /// that argument anyway, so the result depends only on the wire.
    /// </summary>
    internal static object ReadBoxedGameVariants(object initialValue, global::ProtoBuf.ProtoReader source)
        => Read((initialValue != null ? (global::VelteVio.Scala40.GameVariants)initialValue : default(global::VelteVio.Scala40.GameVariants)), source);
    /// <summary>
    /// Same as ReadBoxedGameVariants, but for TurnPhase. Null becomes default(TurnPhase) before
    /// the read.
    /// </summary>
    internal static object ReadBoxedTurnPhase(object initialValue, global::ProtoBuf.ProtoReader source)
        => Read((initialValue != null ? (global::VelteVio.Scala40.TurnPhase)initialValue : default(global::VelteVio.Scala40.TurnPhase)), source);

    #endregion

    #region ConfirmOpen Serializer
    /// <summary>
    /// Writes a ConfirmOpen with PlayerId as field 1, skipped when zero. A zero PlayerId therefore
    /// produces an empty message, which still reads back as a ConfirmOpen.
    /// </summary>
    private static  void Write(ConfirmOpen obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.ConfirmOpen))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.ConfirmOpen), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        
    }
    /// <summary>
    /// Reads a ConfirmOpen. Read(GameAction) calls this with null or with an existing ConfirmOpen,
    /// and even an empty sub-message yields an instance.
    /// </summary>
    private static ConfirmOpen Read(ConfirmOpen obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.ConfirmOpen(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.ConfirmOpen(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.ConfirmOpen(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region CompositeAction Serializer
    /// <summary>
    /// Writes each element of Actions as repeated field 1 through Write(GameAction). A composite
    /// can therefore hold any action type, including further CompositeActions nested inside it.
    /// </summary>
    private static  void Write(CompositeAction obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.CompositeAction))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.CompositeAction), obj.GetType());
        var seq = obj.Actions;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads a CompositeAction. An existing Actions list is extended in place; otherwise a new list
    /// is created and assigned.
    /// </summary>
    private static CompositeAction Read(CompositeAction obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.CompositeAction(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.Actions;
                    var __tmp__ref = __tmpRef;
                    // Each nested action goes through Read(GameAction) with null, so its concrete
                    // type comes from the subtype field inside it. A nested message without a
                    // subtype field throws there.
                    if (__tmpRef == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.GameAction>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val0 = Read((global::VelteVio.Scala40.GameAction) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val0);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.Actions = __tmpRef;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.CompositeAction(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.CompositeAction(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region Discard Serializer
    /// <summary>
    /// Writes a Discard: PlayerId as field 1 when it is nonzero, and SelectedCard as nested field 2
    /// when it is non-null.
    /// </summary>
    private static  void Write(Discard obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.Discard))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.Discard), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        var ttSelectedCard = obj.SelectedCard;
        if (ttSelectedCard != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttSelectedCard, dest);
            Write(ttSelectedCard, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        
    }
    /// <summary>
    /// Reads a Discard. SelectedCard is read into the object already present, if any, and assigned
    /// only when that read returns non-null.
    /// </summary>
    private static Discard Read(Discard obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Discard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Discard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.SelectedCard;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttSelectedCard = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttSelectedCard != null) obj.SelectedCard = ttSelectedCard;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Discard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.Discard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region MakeRun Serializer
    /// <summary>
    /// Writes a MakeRun. PlayerId goes out when nonzero, SelectedCards as repeated field 2 in list
    /// order, and AttachTo and JokerReplaces as optional nested fields 3 and 4.
    /// </summary>
    private static  void Write(MakeRun obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.MakeRun))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.MakeRun), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        var seq = obj.SelectedCards;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        var ttAttachTo = obj.AttachTo;
        if (ttAttachTo != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttAttachTo, dest);
            Write(ttAttachTo, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        var ttJokerReplaces = obj.JokerReplaces;
        if (ttJokerReplaces != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttJokerReplaces, dest);
            Write(ttJokerReplaces, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        
    }
    /// <summary>
    /// Reads a MakeRun, dispatching its four fields by number. Any of them may be missing, in which
    /// case the target keeps its current value.
    /// </summary>
    private static MakeRun Read(MakeRun obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    // When SelectedCards is null, a new List is assigned after the run. Otherwise
                    // the cards are appended through Add to the collection already there, and the
                    // property is not set again.
                    var __tmpRef = obj.SelectedCards;System.Collections.Generic.IList<Card> __tmp__ref = __tmpRef;
                    if (__tmp__ref == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.Card>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val1 = Read((global::VelteVio.Scala40.Card) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val1);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.SelectedCards = __tmpRef;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.AttachTo;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttAttachTo = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttAttachTo != null) obj.AttachTo = ttAttachTo;
                    break;
                }

                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.JokerReplaces;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttJokerReplaces = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttJokerReplaces != null) obj.JokerReplaces = ttJokerReplaces;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region PickUp Serializer
    /// <summary>
    /// Writes a PickUp with PlayerId in field 1, left out when zero.
    /// </summary>
    private static  void Write(PickUp obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.PickUp))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.PickUp), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        
    }
    /// <summary>
    /// Reads a PickUp. Read(GameAction) passes null or an existing PickUp, and PlayerId is
    /// overwritten only when field 1 is present.
    /// </summary>
    private static PickUp Read(PickUp obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.PickUp(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.PickUp(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.PickUp(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region Draw Serializer
    /// <summary>
    /// Writes a Draw with PlayerId in field 1, left out when zero, so a zero PlayerId gives an
    /// empty sub-message.
    /// </summary>
    private static  void Write(Draw obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.Draw))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.Draw), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        
    }
    /// <summary>
    /// Reads a Draw. An empty sub-message still yields a Draw, whose PlayerId is whatever its
    /// constructor leaves.
    /// </summary>
    private static Draw Read(Draw obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Draw(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.Draw(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.Draw(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region StartGame Serializer
    /// <summary>
    /// Writes a StartGame with PlayerId in field 1, left out when zero.
    /// </summary>
    private static  void Write(StartGame obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.StartGame))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.StartGame), obj.GetType());
        var field0 = obj.PlayerId;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        
    }
    /// <summary>
    /// Reads a StartGame the same way as the other actions: create on the first field or at the
    /// end, overwrite PlayerId, skip unknown fields.
    /// </summary>
    private static StartGame Read(StartGame obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.StartGame(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.PlayerId = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.StartGame(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.StartGame(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region GameAction Serializer
    /// <summary>
    /// Writes a GameAction as a message holding one sub-message whose field number names the
    /// concrete type: StartGame 1, Draw 2, PickUp 3, MakeRun 4, Discard 5, CompositeAction 6,
    /// ConfirmOpen 7. Read(GameAction) uses the same numbers to decide what to create, so they must
    /// stay fixed once data exists. An instance whose type is exactly GameAction writes no field,
    /// and any other derived type throws.
    /// </summary>
    private static  void Write(GameAction obj, global::ProtoBuf.ProtoWriter dest)
{
        // The is tests run in order. A class derived from one of these subtypes is written under
        // its base type's field number and reads back as that base type.
        if (obj is global::VelteVio.Scala40.StartGame tt0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            // The sub-item is opened without passing the instance, unlike the other nested writes
            // in this model. The subtype's own Write then fills it.
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt0, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.Draw tt1)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.PickUp tt2)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt2, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.MakeRun tt3)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt3, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.Discard tt4)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt4, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.CompositeAction tt5)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt5, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj is global::VelteVio.Scala40.ConfirmOpen tt6)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(tt6, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        else if (obj.GetType() != typeof(global::VelteVio.Scala40.GameAction))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.GameAction), obj.GetType());
        
        
    }
    /// <summary>
    /// Reads a GameAction by dispatching on the subtype field number. The matching subtype Read
    /// does the work and its result becomes obj. When obj is null on entry, the subtype Read
    /// creates the instance; an existing action of the same subtype is filled in place.
    /// </summary>
    private static GameAction Read(GameAction obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                // When obj already holds a different subtype, a fresh StartGame is created and
                // ProtoReader.Merge is called with the old object and the new one, and the result
                // takes obj's place. Passing an existing Draw while the wire carries field 1
                // therefore gives back a StartGame, not a Draw.
                case 1: { if (obj != null && !(obj is global::VelteVio.Scala40.StartGame)) { var __newRef = new global::VelteVio.Scala40.StartGame(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    // At this point obj is null or the object settled above. A null passes through
                    // the cast, and Read(StartGame) then creates the instance.
                    var __tmp_obj = (global::VelteVio.Scala40.StartGame) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttStartGame = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    // The last subtype field on the wire wins. A message with fields 2 then 5 ends
                    // as a Discard, built by merging through the step above.
                    obj = ttStartGame;
                    break;
                }

                case 2: { if (obj != null && !(obj is global::VelteVio.Scala40.Draw)) { var __newRef = new global::VelteVio.Scala40.Draw(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.Draw) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttDraw = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttDraw;
                    break;
                }

                case 3: { if (obj != null && !(obj is global::VelteVio.Scala40.PickUp)) { var __newRef = new global::VelteVio.Scala40.PickUp(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.PickUp) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttPickUp = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttPickUp;
                    break;
                }

                case 4: { if (obj != null && !(obj is global::VelteVio.Scala40.MakeRun)) { var __newRef = new global::VelteVio.Scala40.MakeRun(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.MakeRun) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttMakeRun = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttMakeRun;
                    break;
                }

                case 5: { if (obj != null && !(obj is global::VelteVio.Scala40.Discard)) { var __newRef = new global::VelteVio.Scala40.Discard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.Discard) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttDiscard = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttDiscard;
                    break;
                }

                case 6: { if (obj != null && !(obj is global::VelteVio.Scala40.CompositeAction)) { var __newRef = new global::VelteVio.Scala40.CompositeAction(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.CompositeAction) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttActions = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttActions;
                    break;
                }

                case 7: { if (obj != null && !(obj is global::VelteVio.Scala40.ConfirmOpen)) { var __newRef = new global::VelteVio.Scala40.ConfirmOpen(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = (GameAction) global::ProtoBuf.ProtoReader.Merge(source, obj, __newRef); }
                    var __tmp_obj = (global::VelteVio.Scala40.ConfirmOpen) obj;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttConfirmOpen = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    obj = ttConfirmOpen;
                    break;
                }

                // An unknown field that arrives before any subtype field has nothing to attach to,
                // so ThrowCannotCreateInstance throws for GameAction. Once a subtype field has set
                // obj, unknown fields are simply skipped.
                default:
                    { if (obj == null) { global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(GameAction)); obj = null; };
                        source.SkipField();
                        break;
                    }
            }
        }
        // A message with no subtype field, such as an empty sub-message, ends here with obj null
        // and throws. A GameAction read therefore never returns null.
        if (obj == null)
        { global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(GameAction)); obj = null; };
        
        return obj;
}
    
    #endregion

    #region GameReplay Serializer
    /// <summary>
    /// Writes a GameReplay: GameInitializer as optional nested field 1, then each entry of Actions
    /// as repeated field 2, in list order, through Write(GameAction).
    /// </summary>
    private static  void Write(GameReplay obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.GameReplay))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.GameReplay), obj.GetType());
        var ttGameInitializer = obj.GameInitializer;
        if (ttGameInitializer != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            var tok = global::ProtoBuf.ProtoWriter.StartSubItem(ttGameInitializer, dest);
            Write(ttGameInitializer, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
        }
        // The order of Actions is kept on the wire, and the reader appends in that same order, so
        // a replay plays back in its recorded sequence.
        var seq = obj.Actions;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                var tok = global::ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
                Write(elem, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(tok, dest);
            }
        }
        
    }
    /// <summary>
    /// Reads a GameReplay. Actions are appended to an existing Actions list, so reading the same
    /// bytes twice into one GameReplay doubles the list rather than replacing it.
    /// </summary>
    private static GameReplay Read(GameReplay obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameReplay(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmp_obj = obj.GameInitializer;
                    var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    var ttGameInitializer = Read(__tmp_obj, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    if (ttGameInitializer != null) obj.GameInitializer = ttGameInitializer;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameReplay(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.Actions;
                    var __tmp__ref = __tmpRef;
                    if (__tmpRef == null) __tmpRef = new System.Collections.Generic.List<global::VelteVio.Scala40.GameAction>();
                    var fieldNumber = source.FieldNumber;
                    do {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var val0 = Read((global::VelteVio.Scala40.GameAction) null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source); __tmpRef.Add(val0);
                    }while (source.TryReadFieldHeader(fieldNumber));
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.Actions = __tmpRef;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.GameReplay(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.GameReplay(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region MatchState Serializer
    /// <summary>
    /// Writes a MatchState. targetScore and gamesPlayed are written only when nonzero. scores and
    /// respawned are unpacked repeated varints, with one header per element.
    /// </summary>
    private static  void Write(MatchState obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.MatchState))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.MatchState), obj.GetType());
        var field0 = obj.targetScore;
        if (field0 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        }
        // scores of [10, 0, 25] become three field-2 entries, each led by the header byte 0x10,
        // which is (2<<3)|0. Zeros inside the list are kept, even though the scalar fields drop
        // theirs.
        var seq = obj.scores;
        if (seq != null)
        {
            foreach (var elem in seq)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(elem, dest);
            }
        }
        // Each bool in respawned is written as a varint 0 or 1 under field 3, with the header byte
        // 0x18.
        var seqRespawned = obj.respawned;
        if (seqRespawned != null)
        {
            foreach (var elem in seqRespawned)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(elem, dest);
            }
        }
        var field3 = obj.gamesPlayed;
        if (field3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(field3, dest);
        }
        
    }
    /// <summary>
    /// Reads a MatchState. Both lists accept either the packed or the unpacked encoding, as the two
    /// branches below show, and targetScore and gamesPlayed overwrite.
    /// </summary>
    private static MatchState Read(MatchState obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.targetScore = val0;
                    break;
                }

                case 2: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.scores;
                    var __tmp__ref = __tmpRef;
                    if (__tmpRef == null) __tmpRef = new System.Collections.Generic.List<int>();
                    // A wire type other than String means unpacked entries: each value has its own
                    // header, and the do/while keeps reading while the next header has the same
                    // field number.
                    if (source.WireType != global::ProtoBuf.WireType.String)
                    {
                        var fieldNumber = source.FieldNumber;
                        do {
                            var val1 = source.ReadInt32();
                            __tmpRef.Add(val1);
                        }while (source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        // Wire type String means a packed block, one length-prefixed run of
                        // varints with no headers between them. It is read until HasSubValue
                        // reports the block is used up. Both branches append to the same list, so
                        // mixed packed and unpacked runs of field 2 combine in arrival order.
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {
                            var val1 = source.ReadInt32();
                            __tmpRef.Add(val1);
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    }
                    // As with the other lists, an existing scores list keeps its reference and is
                    // not set again. Only a newly made list goes through the setter.
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.scores = __tmpRef;
                    break;
                }

                case 3: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var __tmpRef = obj.respawned;
                    var __tmp__ref = __tmpRef;
                    if (__tmpRef == null) __tmpRef = new System.Collections.Generic.List<bool>();
                    if (source.WireType != global::ProtoBuf.WireType.String)
                    {
                        var fieldNumber = source.FieldNumber;
                        do {
                            var val1 = source.ReadBoolean();
                            __tmpRef.Add(val1);
                        }while (source.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        var tok = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
                        {
                            var val1 = source.ReadBoolean();
                            __tmpRef.Add(val1);
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(tok, source);
                    }
                    if (ReferenceEquals(__tmpRef, __tmp__ref)) __tmpRef = null;
                    if (__tmpRef != null) obj.respawned = __tmpRef;
                    break;
                }

                case 4: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val2 = source.ReadInt32();
                    obj.gamesPlayed = val2;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.MatchState(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion

    #region SerializedCard Serializer
    /// <summary>
    /// Writes a SerializedCard using the same single field 1 as Write(Card), so bytes written by
    /// either overload read back through either.
    /// </summary>
    private static  void Write(SerializedCard obj, global::ProtoBuf.ProtoWriter dest)
{
        if (obj.GetType() != typeof(global::VelteVio.Scala40.SerializedCard))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::VelteVio.Scala40.SerializedCard), obj.GetType());
        var field0 = obj.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(field0, dest);
        
    }
    /// <summary>
    /// Reads a SerializedCard directly. It matches Read(Card) field for field but returns the
    /// concrete type, and it also never returns null.
    /// </summary>
    private static SerializedCard Read(SerializedCard obj, global::ProtoBuf.ProtoReader source)
{
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        { switch (num)
            {
                case 1: { if (obj == null) { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                    var val0 = source.ReadInt32();
                    obj.Id = val0;
                    break;
                }

                default:
                    { if (obj == null) { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
                        source.SkipField();
                        break;
                    }
            }
        }
        if (obj == null)
        { var __newRef = new global::VelteVio.Scala40.SerializedCard(); global::ProtoBuf.ProtoReader.NoteObject(__newRef, source); obj = __newRef; };
        return obj;
}
    
    #endregion
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
