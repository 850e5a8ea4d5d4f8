MCS = mcs -sdk:4.8 -r:System.Windows.Forms
board = gcc -shared -fPIC -o bin/ioctl.so stubs/ioctl.c; cd bin; ../stubs/board 7 & trap "kill $$!" EXIT; sleep 1; LD_PRELOAD=$$PWD/ioctl.so xvfb-run -a $(1)
.PHONY: test example

bin/LF_sflash.dll: src/LF_sflash/Comms.cs
	mkdir -p bin
	$(MCS) -t:library -out:$@ $<

bin/example.exe: example/Example.cs bin/LF_sflash.dll
	$(MCS) -r:bin/LF_sflash.dll -out:$@ $<

bin/tests.dll: tests/CommsTest.cs bin/LF_sflash.dll
	$(MCS) -r:bin/LF_sflash.dll -pkg:nunit -t:library -out:$@ $<

test: bin/tests.dll
	$(call board,nunit-console -nologo tests.dll)

example: bin/example.exe
	$(call board,mono example.exe 7 $(ARGS))
