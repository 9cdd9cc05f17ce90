#!/usr/bin/env bash
# Builds everything, places the feature set (007) and the plugins where the program's engine (012) looks for them
# (<CommonApplicationData>/EvvaTix/4059EE, which is /usr/share under Mono), then starts the operator console.
# Arguments are passed to the program (e.g. /loglevel:High). Run as root (it writes under /usr/share).
set -euo pipefail
cd "$(dirname "$0")"
for p in EldaNix.Branevo.Operator/EldaNix.Branevo.Operator.csproj Lormevan.OXE/Lormevan.OXE.csproj \
         BRAVOTEC.Rainbow/BRAVOTEC.Rainbow.csproj EldaNix.CallNotifier/EldaNix.CallNotifier.csproj \
         EldaNix.PresenceHandler/EldaNix.PresenceHandler.csproj EldaNix.Operator.Statistics/EldaNix.Operator.Statistics.csproj \
         EldaNix.Operator.PersonalDirectory/EldaNix.Operator.PersonalDirectory.csproj \
         EldaNix.Operator.UnifiedDirectory.LDAP/EldaNix.Operator.UnifiedDirectory.LDAP.csproj; do
    dotnet build "$p" -nologo -v q -clp:ErrorsOnly
done
export MONO_IOMAP=all
program=EldaNix.Branevo.Operator/bin/Debug/net48
base=/usr/share/EvvaTix/4059EE
rm -rf "$base/Features" "$base/Plugins"
# place PART KIND FOLDER: the part's assembly renamed to .KIND, with what its output adds to the program's folder.
place() {
    local out=$1/bin/Debug/net48 name=$2 kind=$3 dest=$4
    mkdir -p "$dest"
    cp "$out/$name.dll" "$dest/$name.$kind"
    [ -f "$out/$name.dll.config" ] && cp "$out/$name.dll.config" "$dest/$name.$kind.config"
    for f in "$out"/*.dll "$out"/*.so; do
        [ -e "$f" ] || continue
        b=$(basename "$f")
        [ "$b" = "$name.dll" ] || [ -e "$program/$b" ] || cp "$f" "$dest/"
    done
}
place Lormevan.OXE Lormevan.OXE feature "$base/Features/OXE"
place BRAVOTEC.Rainbow BRAVOTEC.Rainbow plugin "$base/Plugins/Rainbow"
place EldaNix.CallNotifier EldaNix.CallNotifier plugin "$base/Plugins/CallNotifier"
place EldaNix.PresenceHandler EldaNix.PresenceHandler plugin "$base/Plugins/PresenceHandler"
place EldaNix.Operator.Statistics EldaNix.Operator.Statistics plugin "$base/Plugins/Statistics"
place EldaNix.Operator.PersonalDirectory EldaNix.Operator.PersonalDirectory plugin "$base/Plugins/PersonalDirectory"
if [ -f EldaNix.Operator.UnifiedDirectory.LDAP/bin/Debug/net48/EldaNix.Operator.UnifiedDirectory.LDAP.dll ]; then
    place EldaNix.Operator.UnifiedDirectory.LDAP EldaNix.Operator.UnifiedDirectory.LDAP plugin "$base/Plugins/LDAP"
fi
cd "$program"
exec mono EldaNix.Branevo.Operator.exe "$@"
