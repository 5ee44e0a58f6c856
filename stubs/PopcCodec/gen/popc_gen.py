# Writes src/PopcV3.Generated.cs from the table below (the POPC v3 types the VTI connector calls).
# Run: python3 gen/popc_gen.py  (from stubs/PopcCodec)
# Component: (name, type, prop) ; type INT/ENUM/OCT/BITS/NULL/OPEN or a class name ("^X" = nested
# class _name deriving from X). prop: None = typed property (null when absent), 'c' = property that
# makes the component when absent, '-' = no property, or a property name override "=Name".
PRIM = {'INT': 'Asn1IntegerType', 'ENUM': 'Asn1EnumeratedType', 'OCT': 'Asn1OctetStringType',
        'BITS': 'Asn1BitStringType', 'NULL': 'Asn1NullType', 'OPEN': 'Asn1OpenType'}

MODULE = [
 ('seq', 'ExternalNumber', [('digits', 'OCT')]),
 ('choice', 'DirectoryNumber', [('internalNumber', 'OCT'), ('externalNumber', 'ExternalNumber')]),
 ('seq', 'CSSite', [('site', 'INT'), ('cluster', 'INT')]),
 ('seq', 'SignallingAddress', [('site', 'CSSite')]),
 ('seq', 'Identity', [('directoryNumber', 'DirectoryNumber'), ('unlisted', 'INT'), ('sNameAscii', 'OCT'), ('gNameAscii', 'OCT')]),
 ('seq', 'RemoteUser', [('identity', 'Identity'), ('status', 'RemoteUserStatus'), ('type', 'INT', '=Type_')]),
 ('seq', 'NumToolbox', [('returnValue', 'OCT'), ('dialNormal', 'INT')]),
 ('seq', 'ForwardParams', [('delayedForward', '^TempoSec')]),
 ('seq', 'ForwardInfo', [('forwardNumber', 'DirectoryNumber'), ('forwardMode', 'ENUM'), ('forwardParams', '^ForwardParams')]),
 ('seq', 'ActionCallList', [('action_FacTel', 'ActionChoiceSeqOf32'), ('action_SpecialKeys', 'ActionChoiceSeqOf3'), ('action_SendDTMF', 'OCT')]),
 ('seq', 'ActionNumList', [('action_MakeCall', 'NumToolbox'), ('action_MakeConsultCall', 'NumToolbox'), ('action_Redirect', 'NumToolbox'),
                           ('action_Pickup', 'NumToolbox'), ('action_BlindTransfer', 'NumToolbox'), ('action_Forward', '^ForwardInfo')]),
 ('seq', 'Call', [('status', 'CallStatus'), ('remoteUser', 'RemoteUser'), ('remoteUser2', 'RemoteUser'), ('actionCallList', 'ActionCallList')]),
 ('seq', 'Num', [('actionNumList', 'ActionNumList')]),
 ('choice', 'Com', [('comCall', 'Call'), ('comNum', 'Num')]),
 ('seq', 'PreTelComArgument', [('directoryNumber', 'DirectoryNumber'), ('telComType', 'ENUM'), ('com1', 'Com'), ('actionCCO', 'ActionChoiceSeqOf2')]),
 ('seq', 'TelComArgument', [('telComType', 'ENUM'), ('telComStatus', 'ENUM'), ('refCCO', 'INT'), ('mainDirectoryNumber', 'DirectoryNumber'),
                            ('directoryNumber', 'DirectoryNumber'), ('com1', 'Com'), ('com2', 'Com')]),
 ('seq', 'SupervisionParams', [('mode', 'ENUM')]),
 ('seq', 'RtpPayload', [('rtpPayloadHandling', 'ENUM')]),
 ('seq', 'VariousParameters', [('supervisionParams', 'SupervisionParams', 'c'), ('rtpPayloadDTMF', 'RtpPayload', 'c')]),
 ('seq', 'EncodingParamsData', [('encodingLawType', 'ENUM'), ('encodingLawMode', 'ENUM'), ('encodingLaw', 'ENUM'),
                                ('encodingSubLaw', 'EncodingSubLawDataSeqOf4'), ('flags', 'BITS'), ('frameRate', 'FrameRateDataSeqOf4')]),
 ('seq', 'NewMediaIPData', [('distantNetwork', 'OCT'), ('distantRTPTsapId', 'INT'), ('distantRTCPTsapId', 'INT'), ('encodingParams', 'EncodingParamsDataSeqOf4')]),
 ('seq', 'MediaIPData', [('distantNetwork', 'OCT'), ('distantRTPTsapId', 'INT'), ('distantRTCPTsapId', 'INT'), ('codageType', 'INT'), ('framesNumber', 'INT')]),
 ('seq', 'MonitoringData', [('monitoredSet', 'INT')]),
 ('seq', 'SupplementaryDatas', [('vmNumber', 'DirectoryNumber'), ('monitoringData', 'MonitoringData')]),
 ('seq', 'ServiceCxArgument', [('versionNumber', 'INT'), ('directoryNumber', 'DirectoryNumber', 'c'), ('password', 'OCT'),
                               ('variousParameters', 'VariousParameters'), ('newMediaIP', 'NewMediaIPDataSeqOf4'), ('mediaIP', 'MediaIPDataSeqOf4'),
                               ('signallingAddress', 'SignallingAddress'), ('supplementaryDatas', 'SupplementaryDatas')]),
 ('seq', 'ServiceLibArgument', [('mainDirectoryNumber', 'DirectoryNumber'), ('directoryNumber', 'DirectoryNumber'), ('serviceLibStatus', 'ENUM')]),
 ('choice', 'ServiceMsg', [('siteOutofService', 'CSSite'), ('siteInService', 'CSSite')]),
 ('seq', 'ServiceAuditArgument', [('auditValue', 'INT'), ('directoryNumber', 'DirectoryNumber'), ('serviceMsg', 'ServiceMsg')]),
 ('seq', 'MWIInfo', [('controllingUserNr', 'DirectoryNumber'), ('numberOfMessages', 'INT')]),
 ('seq', 'GroupInfo', [('groupStatus', 'ENUM')]),
 ('seq', 'Facility', [('mWIInfo', 'MWIInfo'), ('forwardInfo', 'ForwardInfo'), ('groupInfo', 'GroupInfo')]),
 ('seq', 'ServerFacility', [('facility', 'Facility')]),
 ('seq', 'ServerArgument', [('directoryNumber', 'DirectoryNumber'), ('serverFacilityList', 'ServerFacilityList')]),
 ('choice', 'OperationType', [('vOCommand', 'ENUM'), ('vODTMFtoPlay', 'OCT'), ('vOEventDTMF', 'OCT')]),
 ('seq', 'MediaIP', [('emissionMedia', 'MediaIPData')]),
 ('seq', 'NewMediaIP', [('emissionMedia', 'NewMediaIPData')]),
 ('choice', 'MediaLinkType', [('mediaIP', 'MediaIP'), ('newMediaIP', 'NewMediaIP')]),
 ('seq', 'RtpPayloadTypes', [('emiRtpPayloadType', 'INT')]),
 ('seq', 'VoiceOrdersArgument', [('directoryNumber', 'DirectoryNumber'), ('operationType', 'OperationType'), ('mediaLinkType', 'MediaLinkType'),
                                 ('rtpPayloadTypes', 'RtpPayloadTypes')]),
]
# SEQUENCE OF types: name -> element type; '^' element = nested _element_ deriving from it.
SEQOF = [('ActionChoiceSeqOf2', '^ActionChoice'), ('ActionChoiceSeqOf3', '^ActionChoice'), ('ActionChoiceSeqOf32', '^ActionChoice'),
         ('NewMediaIPDataSeqOf4', 'NewMediaIPData'), ('MediaIPDataSeqOf4', 'MediaIPData'), ('EncodingParamsDataSeqOf4', 'EncodingParamsData'),
         ('EncodingSubLawDataSeqOf4', 'EncodingSubLawData'), ('FrameRateDataSeqOf4', 'FrameRateData'), ('ServerFacilityList', 'ServerFacility')]
# Named primitive types.
NAMED = [('ActionChoice', 'ENUM'), ('EncodingSubLawData', 'ENUM'), ('FrameRateData', 'INT'), ('TempoSec', 'INT'),
         ('RemoteUserStatus', 'ENUM'), ('CallStatus', 'ENUM')]

def cap(n): return n[0].upper() + n[1:]

def prim_of(t):
    """Primitive kind of a type name, following NAMED."""
    if t in PRIM: return t
    for n, k in NAMED:
        if n == t: return k
    return None

def gen_class(kind, name, comps, out, indent='    '):
    base = 'Asn1SequenceType' if kind == 'seq' else 'Asn1ChoiceType'
    out.append(f'{indent}[Serializable]')
    out.append(f'{indent}public class {name} : {base}')
    out.append(f'{indent}{{')
    i2 = indent + '    '
    nested = []
    rows = []
    for idx, c in enumerate(comps):
        cname, ctype = c[0], c[1]
        prop = c[2] if len(c) > 2 else None
        if ctype.startswith('^'):
            basecls = ctype[1:]
            basecls_full = PRIM.get(basecls, basecls)
            clr = '_' + cname
            nested.append((clr, basecls_full))
            pk = prim_of(basecls)
        else:
            clr = PRIM.get(ctype, ctype)
            pk = prim_of(ctype)
        rows.append(f'new Asn1Component("{cname}", {idx}, () => new {clr}())')
        out.append(f'{i2}public {clr} {cname}() {{ return Get<{clr}>({idx}); }}')
        if kind == 'seq':
            out.append(f'{i2}public bool Has{cap(cname)}() {{ return Has({idx}); }}')
        else:
            out.append(f'{i2}public bool Is{cap(cname)}() {{ return Is({idx}); }}')
        if prop == '-':
            continue
        pname = prop[1:] if prop and prop.startswith('=') else cap(cname)
        if pk in ('INT', 'ENUM') and pname.endswith('_'):
            out.append(f'{i2}public int {pname} {{ get {{ var v = Peek<{clr}>({idx}); return v == null ? 0 : v.IntValue; }} '
                       f'set {{ Get<{clr}>({idx}).SetValue(value); }} }}')
        elif pk in ('INT', 'ENUM'):
            out.append(f'{i2}public int? {pname} {{ get {{ var v = Peek<{clr}>({idx}); return v == null ? (int?)null : v.IntValue; }} '
                       f'set {{ if (value == null) Put({idx}, null); else Get<{clr}>({idx}).SetValue(value.Value); }} }}')
        elif pk == 'OCT':
            out.append(f'{i2}public byte[] {pname} {{ get {{ var v = Peek<{clr}>({idx}); return v == null ? null : v.ByteArrayValue; }} '
                       f'set {{ if (value == null) Put({idx}, null); else Get<{clr}>({idx}).SetValue(value); }} }}')
        elif prop == 'c':
            out.append(f'{i2}public {clr} {pname} {{ get {{ return Get<{clr}>({idx}); }} set {{ Put({idx}, value); }} }}')
        else:
            out.append(f'{i2}public {clr} {pname} {{ get {{ return Peek<{clr}>({idx}); }} set {{ Put({idx}, value); }} }}')
    for clr, b in nested:
        out.append(f'{i2}[Serializable] public class {clr} : {b} {{ }}')
    out.append(f'{i2}private static readonly Asn1Component[] components = {{')
    for r in rows:
        out.append(f'{i2}    {r},')
    out.append(f'{i2}}};')
    out.append(f'{i2}protected override Asn1Component[] Components {{ get {{ return components; }} }}')
    out.append(f'{indent}}}')
    out.append('')

out = ['// Written by gen/popc_gen.py: do not edit by hand. Stand-in for the generated POPC v3 message classes',
       '// (module MODULEPOPC) that the VTI connector (049) calls; tags are the component order.',
       'using System;', 'using Daltatia.Asn1RT.Type;', '', 'namespace PopcV3.MODULEPOPC', '{']
for n, k in NAMED:
    out.append(f'    [Serializable] public class {n} : {PRIM[k]} {{ }}')
out.append('')
for n, el in SEQOF:
    if el.startswith('^'):
        e = el[1:]
        out.append(f'    [Serializable]')
        out.append(f'    public class {n} : Asn1SequenceOfType<{e}>')
        out.append(f'    {{')
        out.append(f'        [Serializable] public class _element_ : {e} {{ }}')
        out.append(f'        protected override {e} CreateElement() {{ return new _element_(); }}')
        out.append(f'    }}')
    else:
        out.append(f'    [Serializable] public class {n} : Asn1SequenceOfType<{el}> {{ protected override {el} CreateElement() {{ return new {el}(); }} }}')
out.append('')
for kind, name, comps in MODULE:
    gen_class(kind, name, comps, out)
out.append('}')
open('src/PopcV3.Generated.cs', 'w').write('\n'.join(out) + '\n')
