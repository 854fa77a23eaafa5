@echo off
rem Stands in for the GALDAVO suite installer, served by stubs/UpdateServer: it installs nothing.
echo GALDAVO update stand-in: nothing to install.
